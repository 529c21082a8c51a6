/*
 * Console helpers: colored output that restores the previous color, blank-line spacing, a spinner
 * toggle, a masked password reader and a prompt loop. WriteQuestion builds on WriteConsole,
 * WriteSpacing and ReadPassword. It keeps fixed cursor positions for the answer and the error
 * message, so each retry overwrites them in place. ExitOnError ends the process after a key press.
 */
using System;

namespace PrintManager.Common
{
    public static class PMConsole
    {
        /// <summary>
        /// The current foreground color is saved first and restored afterwards, so the caller's
        /// color is left as it was.
        /// </summary>
        public static void WriteConsole(string message, bool addLine = true, ConsoleColor color = ConsoleColor.Green)
        {
            var currentColor = Console.ForegroundColor;

            Console.ForegroundColor = color;
            if (addLine)
            {
                Console.WriteLine(message);
            }
            else
            {
                Console.Write(message);
            }           

            Console.ForegroundColor = currentColor;
        }

        /// <summary>
        /// WriteLine of "\n" emits two line breaks per pass, so the default of 2 moves down four
        /// lines. Zero or a negative count writes nothing.
        /// </summary>
        public static void WriteSpacing(int times = 2)
        {
            for (var i = 0; i < times; i++)
            {
                Console.WriteLine("\n");
            }
        }

        public static void StartSpinner()
        {
            if (!SpinAnimation.IsRunning)
                SpinAnimation.Start();
        }

        public static void StopSpinner()
        {
            if (SpinAnimation.IsRunning)
                SpinAnimation.Stop();
        }

        /// <summary>
        /// Waits for a key so the red message can be read, then exits with code 0.
        /// </summary>
        public static void ExitOnError(string error)
        {
            PMConsole.WriteConsole(error, true, ConsoleColor.Red);
            PMConsole.WriteSpacing();
            PMConsole.WriteConsole("Press any key to exit.", false, ConsoleColor.Gray);
            Console.ReadKey();
            Environment.Exit(0);
        }

        /// <summary>
        /// Keys are read with intercept on, so nothing is echoed except one asterisk per stored
        /// character. Enter ends input, Backspace on an empty string is ignored, and any other key
        /// appends its KeyChar.
        /// </summary>
        public static string ReadPassword()
        {
            string pass = "";
            var key = Console.ReadKey(true);

            // Stops Receving Keys Once Enter is Pressed
            while (key.Key != ConsoleKey.Enter)
            {
                if (key.Key != ConsoleKey.Backspace)
                {
                    Console.Write("*");
                    pass += key.KeyChar.ToString();
                }
                else if (key.Key == ConsoleKey.Backspace && !string.IsNullOrEmpty(pass))
                {
                    pass = pass.Substring(0, pass.Length - 1);

                    // remove one character from the console
                    int pos = Console.CursorLeft;
                    // move the cursor to the left by one character
                    Console.SetCursorPosition(pos - 1, Console.CursorTop);
                    // replace it with space
                    Console.Write(" ");
                    // move the cursor to the left by one character again
                    Console.SetCursorPosition(pos - 1, Console.CursorTop);
                }

                key = Console.ReadKey(true);
            }
            Console.WriteLine();
            return pass;
        }

        /// <summary>
        /// The answer position is recorded after the prompt, and the message position one line
        /// below. On a retry, the invalid message is drawn at the message position, the old answer
        /// is blanked with spaces, and reading restarts at the answer position. The loop repeats
        /// until validator accepts the input.
        /// </summary>
        public static string WriteQuestion(string title, string question, string invalidMessage, Func<string, bool> validator, bool isPassword = false)
        {
            PMConsole.WriteSpacing(2);
            PMConsole.WriteConsole(title.ToUpper(), true, ConsoleColor.Green);
            PMConsole.WriteConsole($"{question}\n: ", false, ConsoleColor.Cyan);
            int inputLeft = Console.CursorLeft;
            int inputTop = Console.CursorTop;
            PMConsole.WriteConsole("\n", true, ConsoleColor.Green);
            int messageLeft = Console.CursorLeft;
            int messageTop = Console.CursorTop;

            string result = null;

            do
            {
                // result is null only on the first pass, so the message appears only after an
                // answer has been rejected.
                if (result != null)
                {
                    Console.SetCursorPosition(messageLeft, messageTop);
                    PMConsole.WriteConsole(invalidMessage, true, ConsoleColor.Red);
                    Console.SetCursorPosition(inputLeft, inputTop);
                    Console.Write("                                                                         ");
                }

                Console.SetCursorPosition(inputLeft, inputTop);
                result = isPassword ? PMConsole.ReadPassword() : Console.ReadLine();
            }
            while (!validator(result));

            return result;
        }
    }
}
