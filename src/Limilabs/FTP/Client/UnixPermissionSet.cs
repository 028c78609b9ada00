/*
 * Splits a Unix rights string into three three-character parts for owner, group and others.
 */
namespace Limilabs.FTP.Client
{
    /// <summary>
    /// Unix rights of a listed item, such as rwx for the owner, r-x for the group and r-- for others.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class UnixPermissionSet
    {
        private string owner;

        private string group;

        private string others;

        public string Owner
        {
            get
            {
                return this.owner;
            }
            private set
            {
                this.owner = value;
            }
        }

        public string Group
        {
            get
            {
                return this.group;
            }
            private set
            {
                this.group = value;
            }
        }

        public string Others
        {
            get
            {
                return this.others;
            }
            private set
            {
                this.others = value;
            }
        }

        internal void ParseText(string rights)
        {
            // Needs at least nine characters; for example, rwxr-x--- gives Owner rwx, Group r-x
            // and Others ---. A shorter string makes Substring throw ArgumentOutOfRangeException.
            this.Owner = rights.Substring(0, 3);
            this.Group = rights.Substring(3, 3);
            this.Others = rights.Substring(6, 3);
        }
    }
}
