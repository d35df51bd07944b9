/*
 * Renders a diagnostic "ul" with one line per check, in sorted key order. One check asks whether
 * the identity web service returns a configuration with a login URL. The other asks whether the
 * files under /build match a fixed list of expected names and sizes. A value of exactly "Success"
 * shows green and anything else red. The /build scan is cached in a static field shared by all
 * instances and guarded by a lock; an optional static FileSystemWatcher clears it when files
 * change, so the next check rescans. RenderAsString renders a fresh instance to a string without a
 * page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Jalmerel.Federation.Diagnostics;
using Jalmerel.Federation.ServiceProvider.Context;

namespace Jalmerel.Federation.ServiceProvider.UI.Webcontrols.Diagnostics
{
    public class Status : WebControl
    {
        private string BuildFolderFilesAsQs
        {
            get
            {
                // Query-string pairs of expected relative path and file length in bytes.
                // ParseQueryString URL-decodes the names, and each value is compared as text with
                // the length found by the scan.
                return "%5ccss%5cstyles.css=186745&%5ccss%5cstyles.css.map=61713&%5cfonts%5ckan.eot=2320&%5cfonts%5ckan.svg=3564&%5cfonts%5ckan.ttf=2172&%5cfonts%5ckan.woff=2248&%5cimages%5ccross.svg=389&%5cimages%5cdk_flag-02.svg=902&%5cimages%5cdownarrow.svg=495&%5cimages%5cdropdown.svg=215&%5cimages%5cfacebook_logo.png=672&%5cimages%5cglyphicons-halflings.png=12727&%5cimages%5cgl_flag-03.svg=663&%5cimages%5ckommunebillede.jpg=108577&%5cimages%5clocked.svg=758&%5cimages%5clogin.svg=291&%5cimages%5clogo-blaa.png=1712&%5cimages%5clogo-fb-gl.png=9821&%5cimages%5clogo-fb.png=9682&%5cimages%5cmail.svg=700&%5cimages%5cmy-icons-sc1137a661d.png=534&%5cimages%5cnem_post-icon.svg=3646&%5cimages%5cpil_ned.svg=305&%5cimages%5cpil_ned_white.svg=305&%5cimages%5cpil_op.svg=584&%5cimages%5csearch-large.svg=365&%5cimages%5csearch-small.svg=356&%5cimages%5cjalmerel_logo_dk.svg=10544&%5cimages%5cjalmerel_logo_gl.svg=12502&%5cimages%5cunlocked.svg=737&%5cimages%5cicons%5cairplane.svg=474&%5cimages%5cicons%5cbooks.svg=492&%5cimages%5cicons%5cbriefcase.svg=568&%5cimages%5cicons%5cbusiness.svg=356&%5cimages%5cicons%5ccogs.svg=1225&%5cimages%5cicons%5ccross.svg=414&%5cimages%5cicons%5celection.svg=484&%5cimages%5cicons%5centertainment.svg=804&%5cimages%5cicons%5cfish.svg=790&%5cimages%5cicons%5chouse.svg=529&%5cimages%5cicons%5claw.svg=724&%5cimages%5cicons%5clink_edit.png=876&%5cimages%5cicons%5clock.svg=444&%5cimages%5cicons%5cmedical.svg=396&%5cimages%5cicons%5cpeople.svg=702&%5cimages%5cicons%5cselfservices.svg=3463&%5cimages%5cicons%5csocial.svg=799&%5cimages%5cicons%5ctax.svg=1414&%5cimages%5cmy-icons%5csearch.png=1385&%5cimages%5cservices%5carbejde.svg=915&%5cimages%5cservices%5cbolig.svg=769&%5cimages%5cservices%5cdigitalpost.svg=409&%5cimages%5cservices%5cerhverv.svg=1382&%5cimages%5cservices%5cfamilie.svg=1424&%5cimages%5cservices%5cjagt.svg=1680&%5cimages%5cservices%5ckirke.svg=575&%5cimages%5cservices%5ckultur.svg=1368&%5cimages%5cservices%5cnemid.svg=972&%5cimages%5cservices%5cpoliti.svg=1154&%5cimages%5cservices%5cskole.svg=1117&%5cimages%5cservices%5csocial.svg=2277&%5cimages%5cservices%5csundhed.svg=654&%5cimages%5cservices%5cteknik.svg=1231&%5cimages%5cservices%5ctransport.svg=567&%5cimages%5cservices%5cvalg.svg=694&%5cimages%5cwaitingtime%5cwaiting-time-closed.png=2506&%5cimages%5cwaitingtime%5cwaiting-time-disc.png=3245&%5cimages%5cwaitingtime%5cwaiting-time-shadow.png=1314&%5cjs%5cscript.js=517132&%5cjs%5cstandalone%5cfoopicker.js=24774&%5cjs%5cstandalone%5cmodernizr.min.js=15021&%5ctemplates%5cheadertemplate.template=20479";
            }
        }

        /// <summary>
        /// Summary for build folder file array
        /// </summary>
        private static SortedList<string, string> CurrentBuildFolderFiles = null;

        /// <summary>
        /// Guards both the lazy fill in CheckBuildFolderFiles and the resets done by the watcher
        /// callbacks.
        /// </summary>
        private static object currentBuildFolderFilesLock = new object();

        /// <summary>
        /// Shared by all instances and created at most once per process; its handlers are bound to
        /// the instance that created it.
        /// </summary>
        private static FileSystemWatcher buildFolderFileWatcher = null;

        /// <summary>
        /// Stored as 1 or -1 rather than a bool; only positive values count as enabled.
        /// </summary>
        private int enableFileWatcher = -1;

        /// <summary>
        /// When the watcher is enabled it can help with avoiding the need to restart the binaries/ application pool if adding/ removing files. 
        /// (As the guard logic is reset when watcher is tripped - instead of every time the file-array is requested)
        /// </summary>
        public bool EnableFileWatcher
        {
            get
            {
                return enableFileWatcher > 0;
            }
            set
            {
                if (value)
                {
                    enableFileWatcher = 1;
                }
                else
                {
                    enableFileWatcher = -1;
                }
            }
        }

        public Status()
        {
            this.EnableFileWatcher = false;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // The sorted list orders the rendered lines by key, not by the order the checks run.
            SortedList<string, string> statusList = new SortedList<string, string>();
            CheckIPConnection(statusList);
            CheckBuildFolderFiles(statusList);


            writer.RenderBeginTag("ul");
            foreach (var recordKey in statusList.Keys)
            {
                var recordValue = statusList[recordKey];
                var colorValue = "#00FF00";
                // Only the exact text "Success" passes; every failure message renders red.
                if (recordValue != "Success")
                {
                    colorValue = "#FF0000";
                }

                writer.RenderBeginTag("li");
                writer.Write("{0}: ", recordKey);
                writer.AddAttribute("style", string.Format("color:{0};", colorValue));
                writer.RenderBeginTag("span");
                writer.Write(recordValue);
                writer.RenderEndTag();
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }

        /// <summary>
        /// Any exception while creating, calling or disposing the client, or reading the returned
        /// configuration, is logged and reported as a connection failure. A reachable service with
        /// an empty login URL gets its own message.
        /// </summary>
        private void CheckIPConnection(SortedList<string, string> statusList)
        {
            var key = "Connection to IP Webservice: ";
            var value = "Success";

            try
            {
                FederationIdentityService.IdentityServiceConfiguration config = null;
                
                using (var identityService = new FederationIdentityService.IdentityServiceClient())
                {
                    config = identityService.GetConfiguration();
                }
                if (string.IsNullOrEmpty(config.FederationLoginUrl))
                {
                    value = "LoginUrl was null or empty";
                }
            }
            catch (Exception ex)
            {
                value = "Failed to connect to IP Webservice";
                LogManager.Instance.Error(string.Format("Status-Error: Failed to connect to identityprovider via webservice: {0}", ex.ToString()), this);
            }
            statusList.Add(key, value);
        }

        private void CheckBuildFolderFiles(SortedList<string, string> statusList)
        {
            //Test that the folder exists on the server, and file count matches what is expected

            var statuskey = "BuildFolderFiles";
            var statusvalue = "Success";


            var expectedFromQs = HttpUtility.ParseQueryString(BuildFolderFilesAsQs);

            SortedList<string, string> currentBuildFolderFiles;
            // The scan runs only when the cache is empty. Without the watcher nothing clears it,
            // so the first result is kept for the life of the process.
            lock (currentBuildFolderFilesLock)
            {
                if (CurrentBuildFolderFiles == null)
                {
                    CurrentBuildFolderFiles = GetCurrentBuildFolderFiles();
                }
                currentBuildFolderFiles = CurrentBuildFolderFiles;
            }

            // Only expected files are checked; extra files under /build do not affect the result.
            // Every mismatch is logged, but the status is a single "Failed". A missing file logs
            // "NotFound", and a size difference logs "actual != expected".
            foreach (var expectedFileName in expectedFromQs.AllKeys)
            {
                // The list taken under the lock is read, so a watcher event that resets the field
                // while this loop is running does not affect it.
                var inCurrent = currentBuildFolderFiles.ContainsKey(expectedFileName);
                // Lengths compare as strings, so "2320" matches only "2320". Testing inCurrent
                // first keeps the indexer from throwing on a missing name.
                var isExpectedLength = inCurrent && currentBuildFolderFiles[expectedFileName].Equals(expectedFromQs[expectedFileName]);

                if(!(inCurrent && isExpectedLength))
                {
                    //Mismatch
                    statusvalue = "Failed";

                    LogManager.Instance.Error(string.Format("APIStatus-BuildFolderFileInvalid: {0} [{1}]",expectedFileName, inCurrent ? string.Format("{0} != {1}", currentBuildFolderFiles[expectedFileName], expectedFromQs[expectedFileName]) : "NotFound"), this);
                }
            }
            statusList.Add(statuskey, statusvalue);
        }

        private SortedList<string, string> GetCurrentBuildFolderFiles()
        {
            SortedList<string, string> currentBuildFolderFiles = new SortedList<string, string>();

            // The lower-cased remainder after this path, with backslash separators, is the key,
            // matching the expected names such as "\js\script.js".
            var buildFolderServerPath = this.MapPathSecure("/build");

            //Just iterate from here
            var buildFolder = new DirectoryInfo(buildFolderServerPath);
            if (buildFolder.Exists)
            {
                // Recurses into all subfolders. If /build does not exist, the list stays empty and
                // every expected file is then reported as not found.
                var buildFolderFiles = buildFolder.GetFiles("*.*", SearchOption.AllDirectories);
                
                foreach (var buildFolderFile in buildFolderFiles)
                {
                    //Make sure everythins is lower case including the name for comparison
                    var localFullname = buildFolderFile.FullName.Substring(buildFolderServerPath.Length).ToLower().Trim().Replace(Path.DirectorySeparatorChar, '\\');
                    // Two files whose names differ only in letter case map to one key and make Add
                    // throw.
                    currentBuildFolderFiles.Add(localFullname, buildFolderFile.Length.ToString());
                }
            }

            // The static watcher is created only on the first scan that has the flag on, and only
            // when no watcher exists yet and /build exists, since a FileSystemWatcher needs an
            // existing folder.
            if (EnableFileWatcher && buildFolder.Exists)
            {
                //Watch for changes in this folder (the server path)
                if (buildFolderFileWatcher == null)
                {
                    // Only this watcher clears the cache. If the first scan ran with the flag off,
                    // no later instance reaches this point, so no watcher is ever created.
                    buildFolderFileWatcher = new FileSystemWatcher(buildFolderServerPath);
                    buildFolderFileWatcher.IncludeSubdirectories = true;
                    buildFolderFileWatcher.Filter = "*.*";
                    buildFolderFileWatcher.EnableRaisingEvents = true;
                    buildFolderFileWatcher.Changed += new FileSystemEventHandler(WatcherOnChanged);
                    buildFolderFileWatcher.Created += new FileSystemEventHandler(WatcherOnCreated);
                    buildFolderFileWatcher.Deleted += new FileSystemEventHandler(WatcherOnDeleted);
                }
            }
            
            return currentBuildFolderFiles;
        } 

        private void WatcherOnDeleted(object sender, FileSystemEventArgs fileSystemEventArgs)
        {
            //If the file is deleted, reset and start over
            lock (currentBuildFolderFilesLock)
            {
                // All three handlers only clear the cache, and the rescan happens on the next
                // CheckBuildFolderFiles call. Watcher events arrive on thread-pool threads, hence
                // the lock.
                CurrentBuildFolderFiles = null;
            }
        }

        private void WatcherOnCreated(object sender, FileSystemEventArgs fileSystemEventArgs)
        {
            //If the file is created, reset and start over
            lock (currentBuildFolderFilesLock)
            {
                CurrentBuildFolderFiles = null;
            }
        }

        private void WatcherOnChanged(object sender, FileSystemEventArgs fileSystemEventArgs)
        {
            //If the file is changed, reset and start over
            lock (currentBuildFolderFilesLock)
            {
                CurrentBuildFolderFiles = null;
            }
        }

        /// <summary>
        /// Perform the rendering manually and output the html as a string
        /// </summary>
        /// <returns></returns>
        public static string RenderAsString(bool enableFileWatcher = false)
        {
            // Creates an instance outside any page and calls Render directly, so no page life
            // cycle runs. The file watcher is switched on only when the argument is true.
            var myStatus = new Status();
            var html = new StringBuilder();
            TextWriter tw = new StringWriter(html);
            var htmlWriter = new HtmlTextWriter(tw);
            
            if(enableFileWatcher)
            {
                myStatus.EnableFileWatcher = true;
            }
            
            myStatus.Render(htmlWriter);
            return html.ToString();
        }

    }
}
