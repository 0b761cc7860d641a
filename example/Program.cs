/*
 * Builds a page from a command-line access list, then prints the access level that list grants the
 * named user and roles, and whether it holds every bit of the requested level.
 */
using CodeSamples;
using EPiServer.Core;
using EPiServer.Security;
using System;
using System.Security.Principal;

namespace Example
{
    /// <summary>
    /// Does the CMS's part: Example.exe configurationString userName roles accessLevel
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            PageData page = new XmlPageData(new SecurityDescriptor(args[0]));
            IPrincipal principal = new GenericPrincipal(new GenericIdentity(args[1]), args[2].Split(','));
            // Enum.Parse accepts comma-separated names such as Read,Edit and ORs them; an unknown
            // name throws ArgumentException.
            AccessLevel access = (AccessLevel) Enum.Parse(typeof (AccessLevel), args[3]);

            ISecurityDescriptor descriptor = page.GetSecurityDescriptor();
            Console.WriteLine("Access level: " + descriptor.GetAccessLevel(principal));
            Console.WriteLine("Has " + access + ": " + descriptor.HasAccess(principal, access));
        }
    }
}
