/*
 * Fills an HTML header template with per-request values and language-specific labels. BuildHeader
 * reads the template and the translation table, which are loaded on first use and then kept in
 * lock-guarded fields of the shared Instance. It then substitutes the fixed "#name#" placeholders
 * and the "#translation_key#" placeholders for the current language. Last, regular expressions
 * resolve the "#languageActive[...]#" and "#municipalityActive[...]#" markers. The language comes
 * from ServiceProviderContext, then an app setting, then "kl-GL". Template and translation paths
 * also come from app settings, and the template falls back to a file under /build/templates.
 */
#region
using System;
using System.Linq;
using System.Web;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Configuration;
using System.Xml;
using Jalmerel.Federation.Diagnostics;
using Jalmerel.Federation.ServiceProvider.Context;
#endregion

namespace Jalmerel.Federation.ServiceProvider.UI.Header
{
    public class HeaderBuilder
    {
        /// <summary>
        /// Created on first access through Instance and then reused, so the cached template and
        /// translations last as long as the process.
        /// </summary>
        private static HeaderBuilder _instance;
        private readonly object _headerTemplateLock = new object();
        private string _headerTemplate;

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

        /// <summary>
        /// Reads the app setting on every access; a setting that is present but empty is returned
        /// as-is rather than replaced by "kl-GL".
        /// </summary>
        private string DefaultLanguage
        {
            get
            {
                var key = "ServiceProvider.HeaderBuilder.DefaultLanguage";

                //if the key not found in the webconfig we assume the existing default (kl-gl). Visible risk of conflicts, but better than erroring out.
                if (!WebConfigurationManager.AppSettings.AllKeys.Contains(key))
                {
                    return "kl-GL";
                }
                return WebConfigurationManager.AppSettings[key];
            }
        }

        /// <summary>
        /// The context's language wins when non-empty, otherwise DefaultLanguage. Translation keys
        /// use this value lower-cased, but languageMatchEvaluator compares it with its original
        /// casing.
        /// </summary>
        private string CurrentLanguage
        {
            get
            {
                var currentLanguage = ServiceProviderContext.Instance.CurrentLanguage;
                if (string.IsNullOrEmpty(currentLanguage))
                {
                    currentLanguage = DefaultLanguage;
                }
                return currentLanguage;
            }
        }

        /// <summary>
        /// An empty result means not configured, which LoadHeaderTemplate takes as the signal to
        /// use the default template location.
        /// </summary>
        private string HeaderTemplatePath
        {
            get
            {
                var key = "ServiceProvider.HeaderBuilder.HeaderTemplatePath";
                if (!WebConfigurationManager.AppSettings.AllKeys.Contains(key))
                {
                    return string.Empty;
                }
                return WebConfigurationManager.AppSettings[key];

            }

        }

        /// <summary>
        /// Loaded on the first access and kept. The message returned for a missing file is also
        /// non-null, so it is cached too, and a template file added later is only picked up after
        /// the process restarts.
        /// </summary>
        private string HeaderTemplate
        {
            get
            {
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
            var headerTemplatePath = string.Empty;
            // The property re-reads app settings on each access, so this can read the setting
            // twice.
            if (!string.IsNullOrEmpty(HeaderTemplatePath))
            {
                headerTemplatePath = HeaderTemplatePath;
            }
            else
            {
                // Resolving the default location needs HttpContext.Current, so without a path
                // setting the first load has to happen during a request.
                headerTemplatePath = HttpContext.Current.Server.MapPath("/build/templates/HeaderTemplate.template");
            }

            var headerTemplateFile = new FileInfo(headerTemplatePath);
            if (!headerTemplateFile.Exists)
            {
                // Returned as template content instead of being thrown, so the header shows this
                // heading in place of the markup.
                return string.Format("<h2>Error: Header Template file with the path: \"{0}\" could not be found (you can also use the app-setting \"ServiceProvider.HeaderBuilder.HeaderTemplatePath\" to define a custom path)</h2>", headerTemplatePath);
            }
            return File.ReadAllText(headerTemplatePath, Encoding.UTF8);
        }

        private string TranslationXmlPath
        {
            get
            {
                var key = "ServiceProvider.HeaderBuilder.TranslationXmlPath";
                if (!WebConfigurationManager.AppSettings.AllKeys.Contains(key))
                {
                    return string.Empty;
                }
                return WebConfigurationManager.AppSettings[key];
            }
        }

        private readonly object _translationsLock = new object();
        private Dictionary<string, string> _translations = null;

        /// <summary>
        /// Same lazy pattern as HeaderTemplate. If LoadTranslations throws, the field stays null
        /// and the next access tries again.
        /// </summary>
        private Dictionary<string, string> Translations
        {
            get
            {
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

        /// <summary>
        /// A configured, existing XML file supplies the table. A missing setting or missing file is
        /// not an error and leads to the built-in entries below.
        /// </summary>
        private Dictionary<string, string> LoadTranslations()
        {
            var translations = new Dictionary<string, string>();
            if(!string.IsNullOrEmpty(TranslationXmlPath))
            {
                var translationFile = new FileInfo(TranslationXmlPath);
                if (translationFile.Exists)
                {
                    try
                    {
                        var translationDocument = new XmlDocument();
                        // With no resolver, loading does not fetch external DTDs or entities.
                        translationDocument.XmlResolver = null;
                        translationDocument.Load(TranslationXmlPath);
                        // Expects a root "Translations" element with "Translation" children; other
                        // elements are ignored.
                        var nodes = translationDocument.SelectNodes("/Translations/Translation");
                        foreach (XmlNode translationNode in nodes)
                        {
                            // A Translation without a key attribute throws NullReferenceException
                            // here, and a repeated key makes Add throw; both end in the catch
                            // below.
                            var key = translationNode.Attributes["key"].Value;
                            // InnerXml keeps any child markup, so a translation can carry HTML,
                            // which BuildHeader inserts into the template as-is.
                            var value = translationNode.InnerXml;
                            translations.Add(key, value);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogManager.Instance.Error(string.Format("Error loading Translations XML using the path: {0}\n{1}", TranslationXmlPath, ex.ToString()), this);
                        // Rethrowing after logging leaves _translations unset, so the same failure
                        // recurs on every header build.
                        throw;
                    }
                }
            }

            //MOCKED TRANSLATIONS
            if (!translations.Any())
            {
                // Used only when the table is still empty: no file was configured, the file was
                // missing, or it had no Translation elements. Keys have the form "label_language"
                // in lower case, matching what GetTranslation and BuildHeader build from
                // CurrentLanguage.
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

        /// <summary>
        /// Tries the key exactly, then with "_" and the lower-cased current language appended, and
        /// otherwise yields the key in square brackets so a missing label shows on the page. For
        /// example, "btnLogin" under "kl-GL" tries "btnLogin", then "btnLogin_kl-gl".
        /// </summary>
        private string GetTranslation(string key)
        {
            if (Translations.ContainsKey(key))
            {
                return Translations[key];
            }
            else
            {
                var keyWithCaptionAndLanguage = key + "_" + CurrentLanguage.ToLower();
                if (Translations.ContainsKey(keyWithCaptionAndLanguage))
                {
                    return Translations[keyWithCaptionAndLanguage];
                }
                else
                {
                    if (string.IsNullOrEmpty(CurrentLanguage))
                    {
                        keyWithCaptionAndLanguage = key + "_" + DefaultLanguage.ToLower();
                        if (Translations.ContainsKey(keyWithCaptionAndLanguage))
                        {
                            return Translations[keyWithCaptionAndLanguage];
                        }
                    }
                    // For example, with no entry for "lblFoo" in either form, the result is
                    // "[lblFoo]".
                    return "[" + key + "]";
                }
            }
        }

        /// <summary>
        /// Generate the HTML for only the header. 
        /// Depending on parameters may require javascript on the client to properly handle the underlying page.
        /// 
        /// Page on the other hand is not expected to handle anything related to the the generated header
        /// </summary>
        /// <returns></returns>
        public string BuildHeader()
        {
            // If the template file was missing this is the error heading, and the placeholders
            // below find nothing to replace.
            var html = HeaderTemplate;

            //If not on the same domain as the portal, make it absolute.
            var currentLocalPage = string.Format("{0}://{1}{2}", HttpContext.Current.Request.Url.Scheme, HttpContext.Current.Request.Url.Host, HttpContext.Current.Request.Url.AbsolutePath);

            // The protocol comes from portal configuration rather than the current request, so
            // portal links use https only when HttpsEnabled is set.
            var httpProtocol = ServiceProviderContext.Instance.PortalConfiguration.HttpsEnabled ? "https" : "http";
            // An authenticated user gets a link to the portal home path with "?logout=true" and
            // the btnLogout label. Otherwise the link is the federation login URL, with the full
            // current request URL, query included, URL-encoded as "returnurl". The label keys
            // already contain the language, so GetTranslation finds them by exact match.
            // currentLocalPage keeps scheme, host and path and leaves out port and query string.
            var replacements = new Dictionary<string, string>
            {
                {"#currentLanguage#", CurrentLanguage},
                {"#currentMunicipality#", ServiceProviderContext.Instance.CurrentMunicipality},
                {"#portalUrl#", string.Format("{0}://{1}", httpProtocol, ServiceProviderContext.Instance.PortalConfiguration.FederationPortalHostname)},
                {"#currentLocalPage#", currentLocalPage}, 
                {"#currentLocalPageAbsoluteAndUrlEncoded#", HttpUtility.UrlEncode(currentLocalPage)},
                {"#FederationLoginUrl#", ServiceProviderContext.Instance.PortalConfiguration.FederationLoginUrl},
                {"#loginlogouturl#", ServiceProviderContext.Instance.Users.CurrentUser.IsAuthenticated ? string.Format("{0}://{1}{2}?logout=true", httpProtocol, ServiceProviderContext.Instance.PortalConfiguration.FederationPortalHostname, ServiceProviderContext.Instance.PortalConfiguration.FederationPortalHomePath) : ServiceProviderContext.Instance.PortalConfiguration.FederationLoginUrl + "?returnurl=" + HttpUtility.UrlEncode(HttpContext.Current.Request.Url.ToString()) },
                {"#loginlogoutlabel#", ServiceProviderContext.Instance.Users.CurrentUser.IsAuthenticated ? GetTranslation(string.Format("btnLogout_{0}", CurrentLanguage.ToLower())) : GetTranslation(string.Format("btnLogin_{0}", CurrentLanguage.ToLower()))},
                {"#isloggedinclass#", ServiceProviderContext.Instance.Users.CurrentUser.IsAuthenticated ? "loggedin" : string.Empty},
                {"#federationrefreshlink#", string.Format("<div style=\"display:none;\"><a id=\"FederationRefreshLink\" href=\"{0}\">{1}</a></div>", ServiceProviderContext.Instance.PortalConfiguration.RefreshUrl, "refresh")},
            };
            
            // Adds one placeholder per translation in the current language by stripping the
            // "_language" suffix. For example, "btnClose_kl-gl" under "kl-GL" becomes
            // "#translation_btnClose#". The suffix match is case-sensitive, so only lower-case
            // keys qualify.
            foreach (var translation in Translations.Where(t => t.Key.EndsWith(CurrentLanguage.ToLower())))
            {
                replacements.Add(string.Format("#translation_{0}#", translation.Key.Replace("_" + CurrentLanguage.ToLower(), string.Empty)), translation.Value);
            }

            // Plain string replacement of every occurrence; values are inserted without HTML
            // encoding.
            foreach (var replacement in replacements)
            {
                html = html.Replace(replacement.Key, replacement.Value);
            }


            // Runs after the plain placeholders, so any placeholder inside the brackets is already
            // expanded. For "#languageActive[kl-GL|active]#", the marker becomes "active" when the
            // current language is exactly "kl-GL" and vanishes otherwise. The language part cannot
            // contain "|" and the replacement part cannot contain "]".
            var languageHtmlRegex = new Regex(@"#languageActive\[(?<language>[^\|]+)\|(?<activereplacement>[^\]]+)\]#", RegexOptions.None);
            html = languageHtmlRegex.Replace(html, languageMatchEvaluator);


            // Same scheme keyed on the municipality: "#municipalityActive[X|selected]#" becomes
            // "selected" only when the context's municipality equals "X".
            var municipalityHtmlRegex = new Regex(@"#municipalityActive\[(?<municipality>[^\|]+)\|(?<activereplacement>[^\]]+)\]#", RegexOptions.None);
            html = municipalityHtmlRegex.Replace(html, municipalityMatchEvaluator);


            return html;
        }

        private string municipalityMatchEvaluator(Match match)
        {
            // Ordinal, case-sensitive comparison; a null municipality never matches.
            if (match.Groups["municipality"].Value.Equals(ServiceProviderContext.Instance.CurrentMunicipality))
                return match.Groups["activereplacement"].Value;
            
            return string.Empty;
        }

        private string languageMatchEvaluator(Match match)
        {
            // Compared with CurrentLanguage in its original casing, unlike translation keys, which
            // use the lower-cased form.
            if (match.Groups["language"].Value.Equals(CurrentLanguage))
                return match.Groups["activereplacement"].Value;

            return string.Empty;
        }

    }
}
