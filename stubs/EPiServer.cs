// Stand-in for the EPiServer CMS types that CodeSamples calls; the real CMS is not available here.
using System;
using System.Security.Principal;

namespace EPiServer.Security
{
    public interface ISecurityDescriptor
    {
        bool HasAccess(IPrincipal principal, AccessLevel access);

        AccessLevel GetAccessLevel(IPrincipal principal);
    }

    [Flags]
    public enum AccessLevel
    {
        NoAccess = 0,
        Read = 1,
        Create = 2,
        Edit = 4,
        Delete = 8,
        Publish = 16,
        Administer = 32
    }

    public enum SecurityEntityType
    {
        User,
        Role
    }

    public class AccessControlEntry
    {
        public AccessControlEntry(string name, AccessLevel access, SecurityEntityType entityType)
        {
            Name = name;
            Access = access;
            EntityType = entityType;
        }

        public string Name { get; }

        public AccessLevel Access { get; }

        public SecurityEntityType EntityType { get; }
    }

    /// <summary>
    /// Wraps a principal; this stand-in has no virtual roles configured, so it answers from the wrapped principal.
    /// </summary>
    public class VirtualRolePrincipal : IPrincipal
    {
        private readonly IPrincipal _principal;

        private VirtualRolePrincipal(IPrincipal principal)
        {
            _principal = principal;
        }

        public IIdentity Identity => _principal.Identity;

        /// <summary>
        /// The securityDescriptor argument is ignored in this stub, whereas EPiServer passes it to
        /// virtual roles as context.
        /// </summary>
        public static IPrincipal CreateWrapper(IPrincipal principal, object securityDescriptor)
        {
            return new VirtualRolePrincipal(principal);
        }

        public bool IsInRole(string role)
        {
            return _principal.IsInRole(role);
        }
    }
}

namespace EPiServer.Core
{
    public abstract class PageData
    {
        public abstract EPiServer.Security.ISecurityDescriptor GetSecurityDescriptor();
    }
}
