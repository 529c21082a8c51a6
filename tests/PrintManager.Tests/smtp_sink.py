"""SMTP server for the tests (Debian's python3-aiosmtpd): listens on 127.0.0.1:<port> and saves
each message it receives, decoded, as a JSON file in <folder>. Prints "ready" once listening.

    python3 smtp_sink.py <port> <folder>
"""
import email
import json
import os
import sys
import threading
import uuid
from email import policy

from aiosmtpd.controller import Controller


class Sink:
    def __init__(self, folder):
        self.folder = folder

    async def handle_DATA(self, server, session, envelope):
        message = email.message_from_bytes(envelope.content, policy=policy.default)
        body = message.get_body(preferencelist=("plain",))
        saved = {
            "from": envelope.mail_from,
            "to": envelope.rcpt_tos,
            "subject": message["subject"],
            "body": body.get_content() if body is not None else None,
            "attachments": [
                {"name": part.get_filename(), "content": part.get_payload(decode=True).decode("utf-8")}
                for part in message.iter_attachments()
            ],
        }
        path = os.path.join(self.folder, uuid.uuid4().hex + ".json")
        with open(path + ".tmp", "w") as f:
            json.dump(saved, f)
        os.rename(path + ".tmp", path)
        return "250 OK"


if __name__ == "__main__":
    port, folder = int(sys.argv[1]), sys.argv[2]
    controller = Controller(Sink(folder), hostname="127.0.0.1", port=port)
    controller.start()
    print("ready", flush=True)
    # Runs until the test ends the process (or closes its input).
    sys.stdin.read()
    controller.stop()
