<%@ Page Language="C#" %>
<%@ Import Namespace="Jalmerel.Federation.IdentityProvider.Context" %>
<%@ Import Namespace="Jalmerel.Federation.IdentityProvider.Entities" %>
<script runat="server">
    // The portal's FederationLoginUrl: signs the visitor in through the configured identity
    // provider and sends them back to the return URL, or shows why no token came back.
    protected string ErrorMessage = string.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {
        IdentityProviderContext context = IdentityProviderContext.Instance;
        AuthenticationContext authContext = new AuthenticationContext();
        string token = context.Users.Authenticate(authContext);
        if (string.IsNullOrEmpty(token))
        {
            ErrorMessage = authContext.ErrorMessage;
            return;
        }
        string returnUrl = Request.QueryString[context.PortalConfiguration.LoginReturnUrlParam];
        Response.Redirect(string.IsNullOrEmpty(returnUrl) ? context.PortalConfiguration.FederationPortalHomePath : returnUrl);
    }
</script>
<!DOCTYPE html>
<html>
<head><title>Log ind</title></head>
<body>
    <h1>Log ind</h1>
    <p id="error"><%= Server.HtmlEncode(ErrorMessage) %></p>
</body>
</html>
