/*
 * Checks a full hide-and-extract run: builds a small white JPEG in a fresh temp folder, feeds the
 * message and both paths to the program through redirected console input, runs its non-public
 * static Main by reflection, and then checks the captured console output for the extracted text.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using Xunit;

namespace Steganography.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// The second case uses characters outside ASCII.
        /// </summary>
        [Theory]
        [InlineData("Hello World")]
        [InlineData("Привет, мир €")]
        public void HidesTextAndReadsItBackFromTheSavedImage(string text)
        {
            // A random folder name keeps parallel or repeated runs from sharing files.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string input = Path.Combine(dir, "in.jpg");
            string output = Path.Combine(dir, "out.png");

            // White, so blue is 255 and extraction has to stop at the end of the text
            using (Bitmap image = new Bitmap(8, 6))
            {
                using (Graphics g = Graphics.FromImage(image))
                {
                    g.Clear(Color.White);
                }
                image.Save(input, ImageFormat.Jpeg);
            }

            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out;
            StringWriter captured = new StringWriter();
            try
            {
                // One answer per line: message, source image, destination image.
                Console.SetIn(new StringReader(text + "\n" + input + "\n" + output + "\n"));
                Console.SetOut(captured);
                MethodInfo main = Type.GetType("Steganography.Program, Steganography")
                    .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
                main.Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                // Restored even if Main throws, so later tests keep the real console.
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
            }
            // Cleanup runs before the assertion, so a failed check leaves no files behind.
            Directory.Delete(dir, true);

            // The platform newline must follow the text directly, so any extra trailing characters
            // fail the test.
            Assert.Contains("Extracted Message : " + text + Environment.NewLine, captured.ToString());
        }
    }
}
