/*
 * Renders breadcrumb steps as a "ul" of "li" items. When postbacks are enabled, clickable steps
 * post back with their Key as the argument. RaisePostBackEvent then marks the matching step as
 * selected and raises BreadcrumbStepSelected. Because Steps is a plain list, the control persists
 * it itself. SaveViewState writes the base state, the postback flag and each step's serialized
 * array, and LoadViewState reads them back in that same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Jalmerel.Federation.ServiceProvider.UI.Webcontrols.BreadcrumbSteps;


namespace Jalmerel.Federation.ServiceProvider.UI.Webcontrols
{
    public class BreadcrumbStepList : WebControl, IPostBackEventHandler
    {
        public BreadcrumbStepList()
        {
            Steps = new List<BreadcrumbStep>();
            EnablePostbackEvents = false;
        }

        #region Properties

        public List<BreadcrumbStep> Steps { get; set; }

        public bool EnablePostbackEvents { get; set; }
        #endregion

        #region events
        public event EventHandler<BreadcrumbStepSelectedEventArgs> BreadcrumbStepSelected;

        /// <summary>
        /// Every step is updated: those whose Key equals the argument become selected and all
        /// others unselected. If several steps share that Key, all are selected and the last is
        /// passed to handlers. No event is raised when nothing matches or nobody has subscribed.
        /// </summary>
        public void RaisePostBackEvent(string eventArgument)
        {
            BreadcrumbStep selectedStep = null;

            foreach (var step in Steps)
            {
                if (step.Key.Equals(eventArgument))
                {
                    step.Selected = true;
                    selectedStep = step;
                }
                else
                {
                    step.Selected = false;
                }
            }

            if (selectedStep != null && BreadcrumbStepSelected != null)
            {
                var args = new BreadcrumbStepSelectedEventArgs();
                args.SelectedStep = selectedStep;
                BreadcrumbStepSelected(this, args);
            }
        }
        #endregion

        #region webcontrol overrides

        protected override void LoadViewState(object savedState)
        {
            // The layout is base state, then the "1"/"0" postback flag, then an array of per-step
            // arrays, exactly as SaveViewState writes it.
            var savedData = (object[])savedState;

            base.LoadViewState(savedData[0]);
            EnablePostbackEvents = ((string)savedData[1]) == "1";

            var steps = (object[])savedData[2];
            if (steps.Any())
            {
                foreach (var step in steps)
                {
                    // Restored steps are appended to whatever Steps already holds.
                    Steps.Add(BreadcrumbStep.DeserializeFromViewstate(step));
                }
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (Steps.Any())
            {
                writer.AddAttribute("class", "breadcrumbsteplist");
                writer.RenderBeginTag("ul");
                foreach (var step in Steps)
                {
                    // Only enabled steps with no link that are not already selected get a click
                    // handler. AddAttribute applies to the next RenderBeginTag, so onclick and
                    // class both land on the "li".
                    if (EnablePostbackEvents && String.IsNullOrEmpty(step.LinkUrl) && !step.Selected && step.Enabled)
                    {
                        writer.AddAttribute("onclick", Page.ClientScript.GetPostBackEventReference(this, step.Key));
                    }
                    // Selected takes precedence over disabled, and "completed" is appended. A
                    // selected, completed step gets "selected completed", a disabled, incomplete
                    // one gets "disabled", and an enabled, unselected, incomplete one gets an
                    // empty class.
                    string classValue = string.Empty;
                    if (step.Selected)
                    {
                        classValue = "selected";
                    }
                    else if (!step.Enabled)
                    {
                        classValue = "disabled";
                    }

                    if (step.Completed)
                    {
                        if (! string.IsNullOrEmpty(classValue))
                        {
                            classValue += " completed";
                        }
                        else
                        {
                            classValue = "completed";
                        }
                    }

                    writer.AddAttribute("class", classValue);
                    writer.RenderBeginTag("li");
                    if (!String.IsNullOrEmpty(step.LinkUrl))
                    {
                        writer.AddAttribute("href", step.LinkUrl);
                        writer.RenderBeginTag("a");
                        // Title is written without encoding here and below, so markup in it is
                        // emitted as HTML.
                        writer.Write(step.Title);
                        writer.RenderEndTag();
                    }
                    else
                    {
                        writer.Write(step.Title);
                    }
                    writer.RenderEndTag();

                }
                writer.RenderEndTag();
            }
            // The base WebControl output is written after the list, not around it.
            base.Render(writer);
        }

        protected override object SaveViewState()
        {
            var value = new object[3];
            value[0] = base.SaveViewState();
            value[1] = EnablePostbackEvents ? "1" : "0";

            if (Steps.Any())
            {
                var savedData = new object[Steps.Count];
                for (var i = 0; i < Steps.Count; i++)
                {
                    savedData[i] = Steps[i].SerializeToViewstate();
                }
                value[2] = savedData;
            }
            else
            {
                // An empty array rather than null, so LoadViewState's cast and Any() always
                // receive an array.
                value[2] = new object[0];
            }
            return value;
        }
        #endregion
    }
}
