/*
 * Holds per-connection switches for how listing, STAT, MLST, file size and protection commands are
 * used. Several settings pair a nullable explicit value with a plain default. The getter returns
 * the explicit value once its setter has run, and otherwise the default. This lets
 * ApplyServerDefaults change defaults for a detected server without overriding anything the caller
 * set, whenever it runs.
 */
#region

using System.Runtime.InteropServices;

#endregion

namespace Limilabs.FTP.Client
{
    [ComVisible(true)]
    public class FtpConfiguration
    {
        /// <summary>
        /// Null means the caller never set DisableMLST; any non-null value wins over
        /// _disableMlstDefault.
        /// </summary>
        private bool?                _disableMlst;
        private bool                 _disableMlstDefault;
        private bool?                _listSupportsParameter;
        private bool                 _listSupportsParameterDefault;
        private bool                 _alwaysUseList;
        private bool?                _listTrimStart;
        /// <summary>
        /// Left false by the constructor; only ApplyServerDefaults turns it on.
        /// </summary>
        private bool                 _listTrimStartDefault;
        private bool                 _dontGetFileSizeBeforeDownload;
        private bool                 _dontSendProtP;
        private bool                 _dontSendPbsz;
        private bool?                _statSupportsParameter;
        private bool                 _statSupportsParameterDefault;
        private ListParserType?      _listParserType;
        private ListParserType       _listParserTypeDefault;

        public bool DisableMLST
        {
            // Example: with no setter call and a default of false this returns false; after
            // DisableMLST = true it returns true even if the default changes later.
            get => _disableMlst ?? _disableMlstDefault;
            set => _disableMlst = value;
        }

        public bool ListSupportsParameter
        {
            get => _listSupportsParameter ?? _listSupportsParameterDefault;
            set => _listSupportsParameter = value;
        }

        internal bool AlwaysUseList
        {
            get => _alwaysUseList;
            set => _alwaysUseList = value;
        }

        public bool ListTrimStart
        {
            get => _listTrimStart ?? _listTrimStartDefault;
            set => _listTrimStart = value;
        }

        public bool DontGetFileSizeBeforeDownload
        {
            get => _dontGetFileSizeBeforeDownload;
            set => _dontGetFileSizeBeforeDownload = value;
        }

        public bool DontSendPROTP
        {
            get => _dontSendProtP;
            set => _dontSendProtP = value;
        }

        public bool DontSendPBSZ
        {
            get => _dontSendPbsz;
            set => _dontSendPbsz = value;
        }

        public bool StatSupportsParameter
        {
            get => _statSupportsParameter ?? _statSupportsParameterDefault;
            set => _statSupportsParameter = value;
        }

        public ListParserType ListParserType
        {
            get => _listParserType ?? _listParserTypeDefault;
            set => _listParserType = value;
        }

        /// <summary>
        /// Internal, so only library code creates instances. LIST and STAT default to accepting
        /// parameters, MLST defaults to not disabled, and the parser type defaults to Auto.
        /// </summary>
        internal FtpConfiguration()
        {
            _listParserTypeDefault = ListParserType.Auto;
            _listSupportsParameterDefault = true;
            _statSupportsParameterDefault = true;
            _disableMlstDefault = false;
        }

        /// <summary>
        /// Each check compares against a single enum value, so a server matching neither leaves the
        /// defaults as they were. This method only lowers defaults and never restores them.
        /// </summary>
        internal void ApplyServerDefaults(KnownServer server)
        {
            if (server == KnownServer.NoListParameters)
            {
                // Example: for NoListParameters, ListSupportsParameter reads false and
                // ListTrimStart reads true, unless the caller set them explicitly.
                _listSupportsParameterDefault = false;
                _listTrimStartDefault = true;
            }

            if (server == KnownServer.NoStatParameters)
            {
                _statSupportsParameterDefault = false;
            }
        }
    }
}
