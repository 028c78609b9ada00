/*
 * Attribute that attaches an integer Id to a class, this attribute included.
 */
using System;

namespace Limilabs.FTP
{
    [ClassId(0)]
    class ClassIdAttribute : Attribute
    {
        public int Id;

        public ClassIdAttribute(int id)
        {
            Id = id;
        }
    }
}
