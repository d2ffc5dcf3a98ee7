<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UpdateVirtualRouteUI.aspx.cs" Inherits="BusMapProject.BUS.GUI.AdminPackage.UpdateVirtualRouteUI" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Walking links</title></head>
<body>
<script src="<%= System.Configuration.ConfigurationManager.AppSettings["MapApiUrl"] %>"></script>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
    <input type="button" value="Update" onclick="calSimulatedRoute()" />
    <asp:Button ID="btnUpdateMap" runat="server" Text="Update map" OnClick="UpdateMap_Click" />
    <div id="mapDiv" style="width:1024px;height:600px"></div>
</form>
</body>
</html>
