using EPiServer;
using EPiServer.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.Security;

namespace CodeSamples
{
    /// <summary>
    /// An implementation of ISecurityDescriptor that can be used to execute user checks
    /// against a static configured set of access rights.
    /// </summary>
    /// <remarks>
    /// This is just an example, don't try this at home. Please.
    /// </remarks>
    public class SecurityDescriptor : ISecurityDescriptor
    {
        /// <summary>
        /// Holds the assigned permissions.
        /// </summary>
        private Dictionary<string, AccessControlEntry> _accessEntries = new Dictionary<string, AccessControlEntry>(
            StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Creates a descriptor instance from a configuration string.
        /// </summary>
        /// <param name="configurationString">A string given with the format "{sid|roleName}:{AccessLevelValueName};{sid|roleName}:{AccessLevelValueName};[...]"</param>
        public SecurityDescriptor(string configurationString)
        {
            Parse(configurationString);
        }

        /// <summary>
        /// Parses the string received in constructor into this securityDescriptor's internal state
        /// </summary>
        private void Parse(string configurationString)
        {
            // RemoveEmptyEntries lets a trailing or doubled ';' pass without creating an entry. A
            // null string throws here.
            string[] entrySettings = configurationString.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // Names are compared ignoring case, so repeating a name in any casing makes Add throw.
            // Role or user is decided once, from the roles existing at construction.
            foreach (string entrySetting in entrySettings)
            {
                // Each entry needs a ':', or parts[1] throws. Text after a second ':' is dropped,
                // so names cannot contain ':'.
                string[] parts = entrySetting.Split(':');
                string name = parts[0];
                // This parse is case-sensitive and throws for an unknown level name. A comma list
                // such as "Read, Edit" combines flags.
                AccessLevel level = (AccessLevel) Enum.Parse(typeof (AccessLevel), parts[1]);

                // Add an access control entry based on configured name and access level. SecurityEntityType
                // is set by asking Roles if the provided name is a role or not.
                _accessEntries.Add(name, new AccessControlEntry(name, level,
                    Roles.RoleExists(name) ? SecurityEntityType.Role : SecurityEntityType.User));
            }
        }

        /// <summary>
        /// Returns a value indicating if the provided principal has the specified access rights.
        /// </summary>
        public bool HasAccess(IPrincipal principal, AccessLevel access)
        {
            // Everyone has access to NoAccess and we can save us the effort.
            return access == AccessLevel.NoAccess || (GetAccessLevel(principal) & access) == access;
        }

        /// <summary>
        /// Returns a single value that can be used to determine the calculated access level for the provided user
        /// </summary>
        public AccessLevel GetAccessLevel(IPrincipal principal)
        {
            // Wrap the user's principal in a VirtualRolePrincipal - this will mean that the user
            // will need to have VIRTUAL ROLES CONFIGURED as well in order to run security checks. Skip this
            // step if access control cannot be delegated to other role providers.
            IPrincipal wrappedPrincipal = VirtualRolePrincipal.CreateWrapper(principal, this);

            // Start by getting the personal access level for the user (no role evaluation). Subsequent tests are done
            // using the IPrincipal methods which will ensure that we get a value that also includes the users roles.
            AccessLevel result = GetPersonalAccess(wrappedPrincipal.Identity.Name);

            // Loop all defined roles and accumulate access levels of the roles this user is a member of,
            // skipping roles that would not add any access level to the current result.
            foreach (AccessControlEntry acl in _accessEntries.Values)
            {
                // IsInRole is tested last, so membership is only looked up when the role adds
                // bits. With result Read|Edit, a role granting only Read is skipped.
                if (acl.EntityType == SecurityEntityType.Role && 
                    result != (result | acl.Access) && wrappedPrincipal.IsInRole(acl.Name))
                    result |= acl.Access;
            }

            // Return final value
            return result;
        }

        /// <summary>
        /// Calculates the personal access level by checking if there exists an AccessControlEntry matching the provided
        /// user name.
        /// </summary>
        private AccessLevel GetPersonalAccess(string user)
        {
            // An anonymous principal gets no personal access, but its roles are still evaluated by
            // the caller.
            if (string.IsNullOrEmpty(user)) return AccessLevel.NoAccess;
            AccessControlEntry acl;
            // An entry of this name classified as a role is ignored here; it counts only through
            // IsInRole.
            if (_accessEntries.TryGetValue(user, out acl) && acl.EntityType == SecurityEntityType.User)
            {
                return acl.Access;
            }
            return AccessLevel.NoAccess;
        }
    }
}
