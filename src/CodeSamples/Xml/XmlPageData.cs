using EPiServer;
using EPiServer.Core;
using EPiServer.Security;

namespace CodeSamples
{
    /// <summary>
    /// A PageData subclass that carries its own security descriptor.
    /// </summary>
    public class XmlPageData : PageData
    {
        /// <summary>
        /// Holds the security descriptor assigned to this page instance.
        /// </summary>
        private ISecurityDescriptor _securityDescriptor;

        /// <summary>
        /// Creates a new page using the provided security descriptor.
        /// </summary>
        public XmlPageData(ISecurityDescriptor securityDescriptor)
        {
            // Stored as given, with no null check; GetSecurityDescriptor hands back this same
            // instance.
            _securityDescriptor = securityDescriptor;
        }

        /// <summary>
        /// Returns the page security descriptor.
        /// </summary>
        public override ISecurityDescriptor GetSecurityDescriptor()
        {
            // Callers asking this page for its descriptor get the injected one, not the base
            // PageData result.
            return _securityDescriptor;
        }
    }
}
