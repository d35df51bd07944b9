using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Jalmerel.Federation.Data.UserProfile.Interfaces;
using Jalmerel.Federation.Diagnostics;
using System.Web;

namespace Jalmerel.Federation.Data.UserProfile.Providers
{
    public class FederationUserProfileProviderXml : IFederationUserProfileProvider
    {
        /// <summary>
        /// A single static object, so one lock covers every instance in the AppDomain; other
        /// processes writing the same file are not covered.
        /// </summary>
        private static String xmlFileLockKey = "xmlFileLockKey"; 
        /// <summary>
        /// Retrieves user profile from given Identity Server Pid
        /// </summary>
        /// <param name="externalPid">External Identiy Server Pid</param>
        /// <returns>Profile if found else null</returns>
        public FederationUserProfile GetProfileFromPid(string externalPid)
        {
            return GenerateProfile(externalPid);
        }

        /// <summary>
        /// Creates new profile from given Identity Server Pid
        /// </summary>
        /// <param name="externalPid">External Identiy Server Pid</param>
        /// <returns>New Profile</returns>
        public FederationUserProfile CreateProfileFromPid(string externalPid)
        {
            return GenerateProfile(externalPid);
        }

        /// <summary>
        /// GetOrCreate profile from given Identity Server Pid
        /// </summary>
        /// <param name="externalPid">External Identiy Server Pid</param>
        /// <returns>Profile</returns>
        public FederationUserProfile GetOrCreateProfileFromPid(string externalPid)
        {
            return GenerateProfile(externalPid);
        }

        private FederationUserProfile GenerateProfile(string externalPid)
        {     
            FederationUserProfile profile = new FederationUserProfile();
            profile.FederationPid = GeneratePid(externalPid);
            return profile;
        }

        private string GeneratePid(string externalPid)
        {
            // Only the hash of the external id goes into the file, never the raw id.
            string hashId = GenerateHashKey(externalPid);
            string pid = string.Empty;

            // only one thread should access the file at time
            lock (xmlFileLockKey)
            {
                try
                {
                    // The file sits under App_Data in the application base directory and is
                    // created on first use with an empty ProfileList root.
                    string containerPath = string.Format(@"{0}\App_Data\FederationUserProfileProviderXml.xml", AppDomain.CurrentDomain.BaseDirectory);
                    FileInfo containerFile = new FileInfo(containerPath);

                    XmlDocument doc = new XmlDocument();
                    // Turning off the resolver stops external DTDs and entities from being fetched
                    // while the file loads.
                    doc.XmlResolver = null;
                    if (!containerFile.Exists)
                    {
                        doc.LoadXml(string.Format(@"<?xml version=""1.0"" encoding=""utf-8"" ?><{0}/>", "ProfileList"));
                        doc.Save(containerPath);
                    }
                    else
                    {
                        doc.Load(containerPath);
                    }

                    XmlNode root = doc.SelectSingleNode("/ProfileList");
                    XmlNodeList nodes = doc.SelectNodes("/ProfileList/ProfileEntry");
                    foreach (XmlNode node in nodes)
                    {
                        // A linear scan of every entry, so each lookup takes time in proportion to
                        // the file size.
                        if (GetChildNodeValue(node, "ExternalPid", string.Empty).Equals(hashId))
                        {
                            pid = GetChildNodeValue(node, "ProfilePid", string.Empty);
                            break;
                        }
                    }

                    // No match was found, so a random GUID is assigned and the whole document is
                    // written back while the lock is still held.
                    if (string.IsNullOrWhiteSpace(pid))
                    {
                        pid = System.Guid.NewGuid().ToString();
                        XmlNode newNode = CreateChildNode(root, "ProfileEntry", null);
                        CreateChildNode(newNode, "ExternalPid", hashId);
                        CreateChildNode(newNode, "ProfilePid", pid);
                        doc.Save(containerPath);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure is logged and rethrown, so the caller never receives an empty
                    // profile id.
                    LogManager.Instance.Error(string.Format("FederationUserProfileProviderXml Failed to retreive Pid: {0}", ex.ToString()), this);
                    throw;
                }
            }

            return pid;
        }


        private XmlNode CreateChildNode(XmlNode parent, string childTag, string childValue)
        {
            XmlNode node = parent.OwnerDocument.CreateElement(childTag);

            if (childValue != null)
            {
                // Values are HTML-encoded before they are stored, and GetChildNodeValue decodes
                // them, so the two must stay paired.
                node.InnerText = HttpUtility.HtmlEncode(childValue);
            }
            parent.AppendChild(node);

            return node;
        }

        /// <summary>
        /// Gets inner text from child node of given name
        /// </summary>
        /// <param name="xmlNode">Node to find childnode in</param>
        /// <param name="childTagName">Child tag to find</param>
        /// <param name="defaultValue">Return value if childnode is not found</param>
        /// <returns>Childnodes inner text or given default text if node is not found</returns>
        private string GetChildNodeValue(XmlNode xmlNode, string childTagName, string defaultValue)
        {
            XmlNode child = xmlNode.SelectSingleNode(string.Format("./{0}", childTagName));
            if (child == null)
            {
                return defaultValue;
            }
            return HttpUtility.HtmlDecode(child.InnerText);
        }

        /// <summary>
        /// Generates Hashkey of string
        /// </summary>
        /// <param name="strToHash">string to hash</param>
        /// <returns>hashed string</returns>
        private String GenerateHashKey(String strToHash)
        {
            byte[] hashBytes = null;
            using (SHA1Managed shaM = new SHA1Managed())
            {
                hashBytes = shaM.ComputeHash(Encoding.UTF8.GetBytes(strToHash));
            }

            StringBuilder ret = new StringBuilder(hashBytes.Length);

            for (int i = 0; i < hashBytes.Length; i++)
                ret.Append(hashBytes[i].ToString("x2"));

            return ret.ToString();
        }
    }
}
