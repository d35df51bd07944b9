/*
 * Holds one breadcrumb step and converts it to and from the six-element array that
 * BreadcrumbStepList keeps in view state. The index order in SerializeToViewstate and
 * DeserializeFromViewstate has to stay identical. BreadcrumbStepSelectedEventArgs carries the step
 * chosen by a postback.
 */
#region
using System;
#endregion

namespace Jalmerel.Federation.ServiceProvider.UI.Webcontrols.BreadcrumbSteps
{
    #region datacontainer
    public class BreadcrumbStep
    {
        #region Constructor

        /// <summary>
        /// Strings start empty, so the IsNullOrEmpty checks in BreadcrumbStepList treat an unset
        /// LinkUrl as no link. Enabled keeps its default false, so a new step renders as disabled
        /// until it is enabled.
        /// </summary>
        public BreadcrumbStep()
        {
            Title = string.Empty;
            Key = string.Empty;
            LinkUrl = string.Empty;
        }
        #endregion

        public string Key { get; set; }

        public string LinkUrl { get; set; }

        public bool Selected { get; set; }

        public string Title { get; set; }

        public bool Enabled { get; set; }

        public bool Completed { get; set; }

        public static BreadcrumbStep DeserializeFromViewstate(object stateData)
        {
            var state = new BreadcrumbStep();
            // Booleans are stored as "1" or "0"; any other value reads back as false.
            var viewStateData = (object[])stateData;
            state.Key = (string)viewStateData[0];
            state.LinkUrl = (string)viewStateData[1];
            state.Selected = (string)viewStateData[2] == "1";
            state.Title = (string)viewStateData[3];
            state.Enabled = (string)viewStateData[4] == "1";
            state.Completed = (string)viewStateData[5] == "1";
            return state;
        }

        public object SerializeToViewstate()
        {
            var state = new object[6];
            state[0] = Key;
            state[1] = LinkUrl;
            state[2] = Selected ? "1" : "0";
            state[3] = Title;
            state[4] = Enabled ? "1" : "0";
            state[5] = Completed ? "1" : "0";
            return state;
        }
    }
    #endregion
    
    public class BreadcrumbStepSelectedEventArgs : EventArgs
    {
        public BreadcrumbStep SelectedStep { get; set; }
    }
}
