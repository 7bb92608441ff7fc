/*
 * Copies one stream into another in 16 KB chunks until the input is used up.
 */
using System.IO;

namespace New_World_Creation
{
    public static class StreamExtensions
    {
        public static void CopyTo(this Stream input, Stream output)
        {
            byte[] buffer = new byte[16384];
            int read;

            // A zero-byte read marks the end of input.
            while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, read);
            }
        }
    }
}
