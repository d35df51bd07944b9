<%@ Page Language="C#" %>
<%@ Import Namespace="Jalmerel.Federation.IdentityProvider.Context" %>
<%@ Import Namespace="Jalmerel.Federation.IdentityProvider.UI.Header" %>
<script runat="server">
    // The portal's home page (FederationPortalHomePath): the header and who is signed in.
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["logout"] == "true")
        {
            IdentityProviderContext.Instance.Users.LogOut();
        }
    }
</script>
<!DOCTYPE html>
<html>
<head><title>Portal</title></head>
<body>
    <%= HeaderBuilder.Instance.BuildHeader() %>
    <p>Bruger: <span id="username"><%= Server.HtmlEncode(IdentityProviderContext.Instance.Users.CurrentUser.Name) %></span></p>
</body>
</html>
