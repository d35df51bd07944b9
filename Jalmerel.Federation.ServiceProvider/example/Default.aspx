<%@ Page Language="C#" %>
<%@ Import Namespace="Jalmerel.Federation.ServiceProvider.Context" %>
<%@ Import Namespace="Jalmerel.Federation.ServiceProvider.FederationIdentityService" %>
<%@ Import Namespace="Jalmerel.Federation.ServiceProvider.UI.Header" %>
<%@ Import Namespace="Jalmerel.Federation.ServiceProvider.UI.Webcontrols.BreadcrumbSteps" %>
<%@ Register TagPrefix="sp" Namespace="Jalmerel.Federation.ServiceProvider.UI.Webcontrols" Assembly="Jalmerel.Federation.ServiceProvider" %>
<%@ Register TagPrefix="sp" Namespace="Jalmerel.Federation.ServiceProvider.UI.Webcontrols.Diagnostics" Assembly="Jalmerel.Federation.ServiceProvider" %>
<script runat="server">
    // The service provider library's example: the portal's resources and header, who is signed in
    // (through the IdP's identity service, or a test user's token), sign in and out, a step list whose
    // steps post back, and the status of the IdP connection and of the portal's /build files.
    protected FederationUser CurrentUser;
    protected string SelectedStep = string.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {
        UserContext users = ServiceProviderContext.Instance.Users;
        if (Request.QueryString["login"] == "true")
        {
            users.Login(Request.Url.GetLeftPart(UriPartial.Path));
        }
        if (Request.QueryString["logout"] == "true")
        {
            users.LogOut();
        }
        CurrentUser = users.CurrentUser;
        // Added on the first load only: the list keeps its steps across posts in view state.
        if (!IsPostBack)
        {
            StepList.Steps.Add(new BreadcrumbStep { Key = "address", Title = "Adresse", Enabled = true, Completed = true });
            StepList.Steps.Add(new BreadcrumbStep { Key = "income", Title = "Indkomst", Enabled = true, Selected = true });
            StepList.Steps.Add(new BreadcrumbStep { Key = "send", Title = "Send", Enabled = false });
            StepList.Steps.Add(new BreadcrumbStep { Key = "help", Title = "Hjælp", Enabled = true, LinkUrl = "http://127.0.0.1:8081/Default.aspx" });
        }
    }

    protected void StepList_Selected(object sender, BreadcrumbStepSelectedEventArgs e)
    {
        SelectedStep = e.SelectedStep.Key;
    }
</script>
<!DOCTYPE html>
<html>
<head>
    <title>Service provider</title>
    <%= ServiceProviderContext.Instance.PortalResourcesConfiguration.Stylesheets %>
    <%= ServiceProviderContext.Instance.PortalResourcesConfiguration.Javascripts %>
</head>
<body>
    <%= HeaderBuilder.Instance.BuildHeader() %>
    <p>Bruger: <span id="username"><%= Server.HtmlEncode(CurrentUser.Name) %></span>,
        CPR: <span id="cpr"><%= Server.HtmlEncode(CurrentUser.CPR) %></span>,
        FederationPid: <span id="federationpid"><%= Server.HtmlEncode(CurrentUser.FederationPid) %></span></p>
    <form id="form" runat="server">
        <sp:BreadcrumbStepList ID="StepList" runat="server" EnablePostbackEvents="true" OnBreadcrumbStepSelected="StepList_Selected" />
        <p>Valgt: <span id="selectedstep"><%= Server.HtmlEncode(SelectedStep) %></span></p>
        <sp:Status ID="Status" runat="server" EnableFileWatcher="true" />
    </form>
</body>
</html>
