// Stand-in for the site's role store: a RoleProvider whose roles are listed in the "roles" attribute
// of its entry in App.config. Only RoleExists is called; the other members are not supported.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web.Security;

namespace Stubs
{
    public class ConfigRoleProvider : RoleProvider
    {
        private HashSet<string> _roles;

        public override string ApplicationName { get; set; }

        public override void Initialize(string name, NameValueCollection config)
        {
            // Reading config before base.Initialize means a null config throws
            // NullReferenceException here, where ProviderBase.Initialize would throw
            // ArgumentNullException.
            _roles = new HashSet<string>(config["roles"].Split(','), StringComparer.OrdinalIgnoreCase);
            base.Initialize(name, config);
        }

        public override bool RoleExists(string roleName)
        {
            return _roles.Contains(roleName);
        }

        public override void AddUsersToRoles(string[] usernames, string[] roleNames) => throw new NotSupportedException();

        public override void CreateRole(string roleName) => throw new NotSupportedException();

        public override bool DeleteRole(string roleName, bool throwOnPopulatedRole) => throw new NotSupportedException();

        public override string[] FindUsersInRole(string roleName, string usernameToMatch) => throw new NotSupportedException();

        public override string[] GetAllRoles() => throw new NotSupportedException();

        public override string[] GetRolesForUser(string username) => throw new NotSupportedException();

        public override string[] GetUsersInRole(string roleName) => throw new NotSupportedException();

        public override bool IsUserInRole(string username, string roleName) => throw new NotSupportedException();

        public override void RemoveUsersFromRoles(string[] usernames, string[] roleNames) => throw new NotSupportedException();
    }
}
