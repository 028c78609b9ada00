/*
 * Static wrappers named like System.IO.File that read a whole file as text or bytes or write text
 * to one, opening and disposing the underlying stream within each call.
 */
using System.IO;
using System.Text;

static internal class File
{
    public static string ReadAllText(string path)
    {
        // OpenText reads as UTF-8, and the StreamReader it returns also detects a byte order mark.
        using (StreamReader reader = System.IO.File.OpenText(path))
        {
            return reader.ReadToEnd();
        }
    }

    public static string ReadAllText(string path, Encoding enc)
    {
        using (System.IO.FileStream fs = System.IO.File.OpenRead(path))
        {
            using (StreamReader reader = new StreamReader(fs, enc))
            {
                return reader.ReadToEnd();
            }
        }
    }

    public static byte[] ReadAllBytes(string path)
    {
        using (System.IO.FileStream fs = System.IO.File.OpenRead(path))
        {
            MinimalStream mintues = new MinimalStream(fs);
            // Reads exactly fs.Length bytes through MinimalStream, which throws if the stream ends
            // early rather than returning a short array.
            return mintues.Read(fs.Length);
        }
    }

    public static void WriteAllText(string path, string content, Encoding enc)
    {
        // File.Create truncates an existing file, and disposing the writer flushes the content
        // before the file stream closes.
        using (System.IO.FileStream fs = System.IO.File.Create(path))
        {
            using (StreamWriter reader = new StreamWriter(fs, enc))
            {
                reader.Write(content);
            }
        }
    }
}
