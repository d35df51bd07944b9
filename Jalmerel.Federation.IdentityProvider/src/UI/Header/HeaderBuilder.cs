/*
 * Builds the identity provider's header HTML. A text template is read once and its #token# markers
 * are replaced with the current language, municipality, portal and login URLs, login state and
 * translation texts. Then #languageActive[...]# and #municipalityActive[...]# markers are kept or
 * removed. The template and the translation table are loaded lazily on the shared instance, each
 * under its own lock, and kept for the instance's lifetime. Path and language settings are read
 * from appSettings on every access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Xml;
using System.IO;
using System.Web.Configuration;
using Jalmerel.Federation.IdentityProvider.Context;
using Jalmerel.Federation.Diagnostics;
using System.Text.RegularExpressions;

namespace Jalmerel.Federation.IdentityProvider.UI.Header
{
    public class HeaderBuilder
    {
        public static HeaderBuilder Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new HeaderBuilder();
                }
                return _instance;
            }
        }

        private static HeaderBuilder _instance;

        /// <summary>
        /// To be used if no language has been specified
        /// </summary>
        private string DefaultLanguage
        {
            // Without the key the result is "kl-GL". Its case matters: languageActive markers
            // compare against it exactly, while translation keys use the lower-cased "kl-gl".
            get
            {
                string key = "ServiceProvider.HeaderBuilder.DefaultLanguage";
                if (WebConfigurationManager.AppSettings.AllKeys.Contains(key))
                {
                    return WebConfigurationManager.AppSettings[key];
                }
                return "kl-GL";
            }
        }

        private string CurrentLanguage
        {
            get
            {
                // An empty context language falls back to DefaultLanguage, so the result is empty
                // only when that app-setting is present and empty.
                string language = IdentityProviderContext.Instance.CurrentLanguage;
                if (string.IsNullOrEmpty(language))
                {
                    language = DefaultLanguage;
                }
                return language;
            }
        }

        private string HeaderTemplatePath
        {
            get
            {
                string key = "IdentityProvider.HeaderBuilder.HeaderTemplatePath";
                if (WebConfigurationManager.AppSettings.AllKeys.Contains(key))
                {
                    return WebConfigurationManager.AppSettings[key];
                }
                return string.Empty;
            }
        }

        private string _headerTemplate;
        private readonly object _headerTemplateLock = new object();

        private string HeaderTemplate
        {
            get
            {
                // The null check sits inside the lock, so only one thread loads the file. If
                // loading throws, the field stays null and the next call tries again.
                lock (_headerTemplateLock)
                {
                    if (_headerTemplate == null)
                    {
                        _headerTemplate = LoadHeaderTemplate();
                    }
                }
                return _headerTemplate;
            }
        }

        private string LoadHeaderTemplate()
        {
            string templatePath = string.Empty;
            if (!string.IsNullOrEmpty(HeaderTemplatePath))
            {
                templatePath = HeaderTemplatePath;
            }
            else
            {
                // Root-relative to the site. MapPath needs a current request, so without a
                // configured path the first load must happen while serving one.
                templatePath = HttpContext.Current.Server.MapPath("/build/templates/HeaderTemplate.template");
            }
            FileInfo fileInfo = new FileInfo(templatePath);
            if (!fileInfo.Exists)
            {
                // A missing file yields an error heading instead of an exception. The heading is
                // cached like a real template, so it keeps showing until the instance is replaced.
                return string.Format("<h2>Error: Header Template file with the path: \"{0}\" could not be found (you can also use the app-setting \"IdentityProvider.HeaderBuilder.HeaderTemplatePath\" to define a custom path)</h2>", templatePath);
            }
            return File.ReadAllText(templatePath, Encoding.UTF8);
        }

        private string TranslationXmlPath
        {
            get
            {
                string key = "IdentityProvider.HeaderBuilder.TranslationXmlPath";
                if (WebConfigurationManager.AppSettings.AllKeys.Contains(key))
                {
                    return WebConfigurationManager.AppSettings[key];
                }
                return string.Empty;
            }
        }

        private Dictionary<string, string> _translations = null;
        private readonly object _translationsLock = new object();
        private Dictionary<string, string> Translations
        {
            get
            {
                // An exception from LoadTranslations propagates and leaves the field null, so the
                // next header build reads the file again.
                lock (_translationsLock)
                {
                    if (_translations == null)
                    {
                        _translations = LoadTranslations();
                    }
                }
                return _translations;
            }
        }

        private Dictionary<string, string> LoadTranslations()
        {
            Dictionary<string, string> translations = new Dictionary<string, string>();
            // With no configured path, or a path to a missing file, nothing is read and the
            // built-in table below is used.
            if (!string.IsNullOrEmpty(TranslationXmlPath))
            {
                FileInfo fileInfo = new FileInfo(TranslationXmlPath);
                if (fileInfo.Exists)
                {
                    try
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.XmlResolver = null;
                        xmlDoc.Load(TranslationXmlPath);
                        // Only Translation elements directly under a Translations root count. Any
                        // other layout yields no entries and falls through to the built-in table.
                        XmlNodeList translationElementList = xmlDoc.SelectNodes("/Translations/Translation");
                        foreach (XmlNode translationElement in translationElementList)
                        {
                            // An element without a key attribute throws here, and a repeated key
                            // throws in Add. Either one aborts the whole load through the catch
                            // below.
                            string key = translationElement.Attributes["key"].Value;
                            // InnerXml keeps child markup, so a value can carry HTML that
                            // BuildHeader inserts unescaped.
                            string value = translationElement.InnerXml;
                            translations.Add(key, value);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogManager.Instance.Error(string.Format("Error loading Translations XML using the path: {0}\n{1}", TranslationXmlPath, ex.ToString()), this);
                        // Rethrown after logging, so a malformed file fails the header build
                        // instead of switching to the built-in table.
                        throw;
                    }
                }
            }

            // The built-in table is used only when nothing was loaded. Keys follow name_language
            // in lower case, for example btnLogin_kl-gl.
            if (!translations.Any())
            {
                // Set hardcoded translations
                translations.Add("logoAlt_da-dk", "Til forsiden");
                translations.Add("logoAlt_kl-gl", "Saqqaanut");
                translations.Add("lblSubjectMenuLink_da-dk", "Vælg et emne");
                translations.Add("lblSubjectMenuLink_kl-gl", "Sammisaq toqqaruk");
                translations.Add("lblMyPageLink_da-dk", "Selvbetjening");
                translations.Add("lblMyPageLink_kl-gl", "Imminut sullinneq");
                translations.Add("lblSoeg_da-dk", "Søg");
                translations.Add("lblSoeg_kl-gl", "Ujarlerneq");
                translations.Add("lblChooseMunicipality_da-dk", "Vælg kommune");
                translations.Add("lblChooseMunicipality_kl-gl", "Kommunerisat toqqaruk");
                translations.Add("lblQaasuitsup_da-dk", "Qaasuitsup Kommunia");
                translations.Add("lblQeqqata_da-dk", "Qeqqata Kommunia");
                translations.Add("lblSermersooq_da-dk", "Kommuneqarfik Sermersooq");
                translations.Add("lblKujalleq_da-dk", "Kommune Kujalleq");
                translations.Add("lblQeqertalik_da-dk", "Kommune Qeqertalik");
                translations.Add("lblQeqertalik_kl-gl", "Kommune Qeqertalik");
                translations.Add("lblAvannaata_da-dk", "Avannaata Kommunia");
                translations.Add("lblAvannaata_kl-gl", "Avannaata Kommunia");
                translations.Add("lblQeqqata_kl-gl", "Qeqqata Kommunia");
                translations.Add("lblSermersooq_kl-gl", "Kommuneqarfik Sermersooq");
                translations.Add("lblKujalleq_kl-gl", "Kommune Kujalleq");
                translations.Add("btnLogin_da-dk", "Log ind");
                translations.Add("btnLogin_kl-gl", "Iserfissaq");
                translations.Add("btnLogout_da-dk", "Log ud");
                translations.Add("btnLogout_kl-gl", "Anineq");
                translations.Add("btnClose_da-dk", "Luk");
                translations.Add("btnClose_kl-gl", "Luk");
                translations.Add("lblSearchHeader_da-dk", "Hvad kan vi hjælpe dig med");
                translations.Add("lblSearchHeader_kl-gl", "Hvad kan vi hjælpe dig med");
            }
            return translations;
        }

        private string GetTranslation(string key)
        {
            // Lookup order is the exact key, then key plus "_" and the lower-cased current
            // language, then "[key]", so a missing text shows on the page. BuildHeader passes keys
            // that already carry the language, such as "btnLogout_kl-gl", which hit this first
            // branch. A miss tries "btnLogout_kl-gl_kl-gl" and then returns "[btnLogout_kl-gl]".
            if (Translations.ContainsKey(key))
            {
                return Translations[key];
            }
            else
            {
                string keyWithCurrentLanguage = key + "_" + CurrentLanguage.ToLower();
                if (Translations.ContainsKey(keyWithCurrentLanguage))
                {
                    return Translations[keyWithCurrentLanguage];
                }
                else
                {
                    // CurrentLanguage already falls back to DefaultLanguage, so this branch runs
                    // only when that setting is empty too.
                    if (string.IsNullOrEmpty(CurrentLanguage))
                    {
                        string keyWithDefaultLanguage = key + "_" + DefaultLanguage.ToLower();
                        if (Translations.ContainsKey(keyWithDefaultLanguage))
                        {
                            return Translations[keyWithDefaultLanguage];
                        }
                    }
                }
            }

            return "[" + key + "]";
        }

        public string BuildHeader()
        {
            string headerContent = HeaderTemplate;
            string currentLocalPage = string.Format("{0}://{1}{2}",
                                                    HttpContext.Current.Request.Url.Scheme,
                                                    HttpContext.Current.Request.Url.Host,
                                                    HttpContext.Current.Request.Url.AbsolutePath);
            Dictionary<string, string> replacements = new Dictionary<string, string>();
            replacements.Add("#currentLanguage#", CurrentLanguage);
            replacements.Add("#currentMunicipality#", IdentityProviderContext.Instance.CurrentMunicipality);
            replacements.Add("#portalUrl#", string.Format("{0}://{1}", (IdentityProviderContext.Instance.PortalConfiguration.HttpsEnabled) ? "https" : "http", IdentityProviderContext.Instance.PortalConfiguration.FederationPortalHostname));
            replacements.Add("#currentLocalPage#", currentLocalPage);
            replacements.Add("#currentLocalPageAbsoluteAndUrlEncoded#", HttpUtility.UrlEncode(currentLocalPage));
            replacements.Add("#FederationLoginUrl#", IdentityProviderContext.Instance.PortalConfiguration.FederationLoginUrl);
            // Points at the login URL for both states. It carries the full current URL, query
            // included, URL-encoded under the configured return parameter name.
            replacements.Add("#loginlogouturl#", string.Format("{0}?{1}={2}",
                            IdentityProviderContext.Instance.PortalConfiguration.FederationLoginUrl,
                            IdentityProviderContext.Instance.PortalConfiguration.LoginReturnUrlParam,
                            HttpUtility.UrlEncode(HttpContext.Current.Request.Url.ToString())));
            // The key already includes the lower-cased language, for example "btnLogin_kl-gl", so
            // GetTranslation finds it by its exact-key branch.
            replacements.Add("#loginlogoutlabel#", (IdentityProviderContext.Instance.Users.CurrentUser.IsAuthenticated) ? GetTranslation(string.Format("btnLogout_{0}", CurrentLanguage.ToLower())) : GetTranslation(string.Format("btnLogin_{0}", CurrentLanguage.ToLower())));
            replacements.Add("#isloggedinclass#", (IdentityProviderContext.Instance.Users.CurrentUser.IsAuthenticated) ? "loggedin" : string.Empty);
            // HttpRequest's indexer searches the query string, form, cookies and server variables.
            // A blank value gives an empty token, and any other value is URL-encoded.
            string returnUrlInQueryString = HttpContext.Current.Request["returnurl"];
            replacements.Add("#returnurl#", string.IsNullOrWhiteSpace(returnUrlInQueryString) ? string.Empty : HttpUtility.UrlEncode(returnUrlInQueryString));

            // Each key ending in the lower-cased language becomes a token; for example,
            // "lblSoeg_kl-gl" gives #translation_lblSoeg#. Replace strips every "_kl-gl" in the
            // key, not only the suffix.
            foreach (var translation in Translations.Where(t => t.Key.EndsWith(CurrentLanguage.ToLower())))
            {
                replacements.Add(string.Format("#translation_{0}#", translation.Key.Replace("_" + CurrentLanguage.ToLower(), string.Empty)), translation.Value);
            }

            // Every token ends in "#", so #currentLocalPage# does not match inside
            // #currentLocalPageAbsoluteAndUrlEncoded#. These replacements run before the regex
            // passes, so values containing active markers still get resolved.
            foreach (KeyValuePair<string, string> replacement in replacements)
            {
                headerContent = headerContent.Replace(replacement.Key, replacement.Value);
            }

            // Setting active replacements for languages
            Regex regex = new Regex(@"#languageActive\[(?<language>[^\|]+)\|(?<activereplacement>[^\]]+)\]#");
            // #languageActive[code|text]# becomes the text when code equals CurrentLanguage
            // exactly, case included, and is removed otherwise. With "kl-GL", [kl-GL|on] gives
            // "on" and [kl-gl|on] gives nothing.
            headerContent = regex.Replace(headerContent, languageMatchEvaluator);

            // Setting active replacements for municipalities
            regex = new Regex(@"#municipalityActive\[(?<municipality>[^\|]+)\|(?<activereplacement>[^\]]+)\]#");
            // Same rule for #municipalityActive[name|text]#. When the current municipality is
            // null, Equals is false and every such marker is removed.
            headerContent = regex.Replace(headerContent, municipalityMatchEvaluator);

            return headerContent;
        }

        private string municipalityMatchEvaluator(Match match)
        {
            if (match.Groups["municipality"].Value.Equals(IdentityProviderContext.Instance.CurrentMunicipality))
            {
                return match.Groups["activereplacement"].Value;
            }
            return string.Empty;
        }

        private string languageMatchEvaluator(Match match)
        {
            if (match.Groups["language"].Value.Equals(this.CurrentLanguage))
            {
                return match.Groups["activereplacement"].Value;
            }
            return string.Empty;
        }
    }
}
