<%@ Page Language="C#" %>
<%@ Import Namespace="Talbenor.Web.UI.Interfaces" %>
<script runat="server">
    // The host's part: each add-in's menu item goes into the menu, its dialog into its footer container.
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        IWMLExtenderComponent[] components = { new Talbenor.WML.EditingExtender.EditingComponent(), new Talbenor.WML.EditingExtender.Admin.EditingComponent() };
        foreach (IWMLExtenderComponent component in components)
        {
            menu.Controls.Add(component.ControlMenuItem);
            form1.FindControl(component.FooterId).Controls.Add(component.ControlDialog);
        }
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Map</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul id="menu" runat="server"></ul>
        <div id="theMap"></div>
        <div id="sortable" runat="server"></div>
    </form>
</body>
</html>
