/*
 * Attribute that stores a code size number on a class; it allows one use per class and is not
 * inherited.
 */
using System;

namespace Limilabs.FTP.Licensing
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    internal class GeneratedCodeLength : Attribute
    {
        public int CodeSize { get; private set; }

        public GeneratedCodeLength(int codeSize)
        {
            CodeSize = codeSize;
        }
    }
}
