/*
 * Reads an embedded resource, found by name suffix through
 * ConventionProperties.GetEmbeddedFileStream, either as raw bytes or as lines. ReadLines drops
 * empty lines and lines starting with '#', and GetProfiles keeps the first space- or tab-separated
 * token of each remaining line. Each call opens and reads the resource again, with nothing cached.
 */
using System;
using System.IO;
using System.Resources;
using System.Collections.Generic;
using Limilabs.FTP;

internal class DirectionFolders
{
    private readonly string content;

    public DirectionFolders(string baseContent)
    {
        content = baseContent;
    }

    public List<string> ReadLines()
    {
        return Readlines()
            .FindAll(x => !string.IsNullOrEmpty(x))
            .FindAll(x => !x.StartsWith("#"));
    }

    public List<string> GetProfiles()
    {
        // For "alpha\tbeta gamma" the token is "alpha"; a line with no separator yields the whole
        // line.
        return ReadLines().ConvertAll(x => x.Split(new[] { ' ', '\t' }, 2)[0]);
    }

    public List<string> Readlines()
    {
        using (Stream stream = ConventionProperties.GetEmbeddedFileStream(content))
        {
            using (StreamReader reader = new StreamReader(stream))
            {
                List<string> lines = new List<string>();
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    lines.Add(line);
                }

                return lines;
            }
        }
    }

    public byte[] ReadAllBytes()
    {
        using (Stream stream = ConventionProperties.GetEmbeddedFileStream(content))
        {
            return StreamHelper.ReadToEnd(stream);
        }
    }
}
