using System;
using System.Threading;

namespace PrintManager.Common
{
    /// <summary>
    /// A console spinner: a background thread draws | / - \ in turn at the cursor, stepping back
    /// over each frame, until Stop is called.
    /// </summary>
    public static class SpinAnimation
    {
        private static readonly char[] Frames = { '|', '/', '-', '\\' };
        private static readonly object Sync = new object();
        private static Thread _thread;
        private static volatile bool _running;

        public static bool IsRunning
        {
            get { return _running; }
        }

        public static void Start()
        {
            lock (Sync)
            {
                if (_running)
                    return;

                _running = true;
                _thread = new Thread(Spin) { IsBackground = true };
                _thread.Start();
            }
        }

        public static void Stop()
        {
            lock (Sync)
            {
                if (!_running)
                    return;

                _running = false;
                _thread.Join();
                _thread = null;
                // Blank out the last frame and leave the cursor where the spinner was.
                Console.Write(" \b");
            }
        }

        private static void Spin()
        {
            var frame = 0;
            while (_running)
            {
                Console.Write(Frames[frame++ % Frames.Length]);
                Console.Write('\b');
                Thread.Sleep(100);
            }
        }
    }
}
