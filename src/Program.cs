/*
 * Reads a text and two image paths from the console, hides the text's UTF-8 bytes in the blue
 * channel of the input image's pixels and saves the result as a PNG, then reads that file back to
 * show the recovered text. HideTextImage and ExtractTextFromImage both walk pixels row by row,
 * left to right, so each byte is read from the pixel it was written to.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;

namespace Steganography
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.Write("Enter The Text to Hide inside a Image : ");
            string message = Console.ReadLine();   

            Console.Write("Enter the path to the input image(Target image path) : ");
            string inputImagePath = Console.ReadLine(); 

            Console.Write("Enter the path for the output(Save) image (Save image path): ");
            string outputImagePath = Console.ReadLine();     

            Console.WriteLine($"Original Message: {message}");

            HideTextImage(message, inputImagePath, outputImagePath);

            Console.WriteLine("Message successfully hidden in the image.");

            // Extraction reads the saved file, not the in-memory bitmap, so this checks that the
            // bytes survived saving.
            string testExtract = ExtractTextFromImage(outputImagePath);  

            Console.WriteLine($"Extracted Message : {testExtract}");
         
        }
        
        /// <summary>
        /// Needs one pixel per UTF-8 byte plus one for the terminator; for example, a 10×10 image
        /// holds at most 99 bytes of text.
        /// </summary>
        static void HideTextImage(string message, string inputImagePath, string outputImagePath)
        {
            Bitmap image = new Bitmap(inputImagePath);

            int messageIndex = 0;
            // A '\0' after the text marks where it ends
            message += '\0';
            // One character per UTF-8 byte, so any text fits Convert.ToByte
            message = Encoding.GetEncoding("ISO-8859-1").GetString(Encoding.UTF8.GetBytes(message));

            // Row by row, one byte per pixel: "é" becomes UTF-8 bytes 0xC3 and 0xA9, stored in the
            // first two pixels, with the terminator 0 in the third.
            for (int y = 0; y < image.Height; y++)
            {
                for (int x = 0; x < image.Width; x++)
                {
                    Color pixel = image.GetPixel(x, y);

                    if (messageIndex < message.Length)
                    {
                        char character = message[messageIndex];
                        byte messageByte = Convert.ToByte(character);

                        // The character's byte goes into blue; alpha, red and green are unchanged.
                        pixel = Color.FromArgb(pixel.A, pixel.R, pixel.G, messageByte);

                        image.SetPixel(x, y, pixel);

                        messageIndex++;
                    }
                    else
                    {
                        // All characters hidden, break out of the loop
                        break;
                    }
                }
            }

            // A text that doesn't fit would be cut short, so nothing is saved
            if (messageIndex < message.Length)
            {
                throw new ArgumentException("The text is too long for this image.");
            }

            // PNG is lossless, so the blue values read back exactly as written.
            image.Save(outputImagePath, ImageFormat.Png);
            image.Dispose();
        }
        
        static string ExtractTextFromImage(string ImgPath)
        {
            Bitmap image = new Bitmap(ImgPath);    

            string hiddenMessage = "";
            // Reads pixels until the '\0' that marks the end of the text.
            for (int y = 0; y < image.Height; y++)
            {
                for (int x = 0; x < image.Width; x++)
                {
                    Color pixel = image.GetPixel(x, y);
                    // Pixels past the terminator keep their original blue values, which is why
                    // reading stops there.
                    byte messageByte = pixel.B;
                    char character = (char)messageByte;
                    // A '\0' inside the hidden text would also end the reading early.
                    if (character == '\0')
                    {
                        image.Dispose();
                        // The characters are the text's UTF-8 bytes
                        hiddenMessage = Encoding.UTF8.GetString(Encoding.GetEncoding("ISO-8859-1").GetBytes(hiddenMessage));
                        return hiddenMessage;
                    }
                    hiddenMessage += character;
                }
            }
            // With no terminator found, every pixel's blue value becomes part of the returned
            // text.
            image.Dispose();
            hiddenMessage = Encoding.UTF8.GetString(Encoding.GetEncoding("ISO-8859-1").GetBytes(hiddenMessage));
            return hiddenMessage;
        }
    }
}
