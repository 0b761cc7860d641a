/*
 * Checks SecurityDescriptor against one shared list in which alice has personal Read and the
 * WebEditors role has Edit, asserting what GetAccessLevel computes and HasAccess answers for
 * GenericPrincipals built by User.
 */
using CodeSamples;
using EPiServer.Core;
using EPiServer.Security;
using System;
using System.Security.Principal;
using Xunit;

namespace Tests
{
    public class SecurityDescriptorTests
    {
        private readonly SecurityDescriptor _descriptor = new SecurityDescriptor("alice:Read;WebEditors:Edit");

        private static IPrincipal User(string name, params string[] roles)
        {
            return new GenericPrincipal(new GenericIdentity(name), roles);
        }

        [Fact]
        public void ConfigureTellsUsersFromRoles()
        {
            Assert.Equal(AccessLevel.Read, _descriptor.GetAccessLevel(User("alice")));
            Assert.Equal(AccessLevel.NoAccess, _descriptor.GetAccessLevel(User("WebEditors")));
            // User entries match only the user name and role entries only roles, so a role called
            // alice grants nothing.
            Assert.Equal(AccessLevel.NoAccess, _descriptor.GetAccessLevel(User("bob", "alice")));
            // A trailing separator is accepted and changes nothing.
            Assert.Equal(AccessLevel.Read, new SecurityDescriptor("alice:Read;").GetAccessLevel(User("alice")));
        }

        [Fact]
        public void ConfigureRejectsUnknownLevel()
        {
            Assert.Throws<ArgumentException>(() => new SecurityDescriptor("alice:Reading"));
        }

        [Fact]
        public void EvaluateAddsRolesToPersonalAccess()
        {
            // Personal Read (1) and role Edit (4) are ORed to 5.
            Assert.Equal(AccessLevel.Read | AccessLevel.Edit, _descriptor.GetAccessLevel(User("alice", "WebEditors")));
        }

        [Fact]
        public void EvaluateGivesEmptyUserNameNoPersonalAccess()
        {
            // An empty user name matches no user entry, not even one with an empty name, so only
            // the role's Edit counts.
            Assert.Equal(AccessLevel.Edit, new SecurityDescriptor(":Read;WebEditors:Edit").GetAccessLevel(User("", "WebEditors")));
        }

        [Fact]
        public void CheckNeedsEveryBit()
        {
            // NoAccess is zero, so anyone meets it, even a user with no entries.
            Assert.True(_descriptor.HasAccess(User("bob"), AccessLevel.NoAccess));
            Assert.True(_descriptor.HasAccess(User("alice", "WebEditors"), AccessLevel.Read | AccessLevel.Edit));
            // Alice alone has 1 of the requested 5, and one missing bit fails the check.
            Assert.False(_descriptor.HasAccess(User("alice"), AccessLevel.Read | AccessLevel.Edit));
        }

        [Fact]
        public void PageHandsBackItsDescriptor()
        {
            PageData page = new XmlPageData(_descriptor);
            Assert.Same(_descriptor, page.GetSecurityDescriptor());
        }
    }
}
