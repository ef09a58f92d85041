/*
 * Pairs an active flag with a ServerResponse, both set once in the constructor and exposed only
 * through getters.
 */
namespace AliasEditor
{
    internal class Session
    {
        private bool _isActive;
        private ServerResponse _context;

        /// <summary>
        /// A null context is stored as is.
        /// </summary>
        public Session(bool isActive, ServerResponse context)
        {
            _isActive = isActive;
            _context = context;
        }

        public bool IsActive
        {
            get { return _isActive; }
        }

        public ServerResponse Context
        {
            get { return _context; }
        }
    }
}
