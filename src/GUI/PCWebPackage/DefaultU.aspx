<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DefaultU.aspx.cs" Inherits="BusMapProject.BUS.GUI.PCWebPackage.DefaultU" %>
<%@ Register Src="WC_MobileUI.ascx" TagPrefix="uc" TagName="Mobile" %>
<%@ Register Src="WC_GuideUI.ascx" TagPrefix="uc" TagName="Guide" %>
<%@ Register Src="WC_ContactUI.ascx" TagPrefix="uc" TagName="Contact" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Bus map</title></head>
<body>
<script src="<%= System.Configuration.ConfigurationManager.AppSettings["MapApiUrl"] %>"></script>
<form id="form1" runat="server">
    <asp:Panel ID="pn_tabmenutd" runat="server"><asp:ImageButton ID="td" runat="server" AlternateText="Route" /></asp:Panel>
    <asp:Panel ID="pn_tabmenutt_hover" runat="server"><asp:ImageButton ID="tt_hover" runat="server" AlternateText="Info" /></asp:Panel>
    <asp:Panel ID="pn_tabmenutd_hover" runat="server"><asp:ImageButton ID="td_hover" runat="server" AlternateText="Route" /></asp:Panel>
    <asp:Panel ID="pn_tabmenutt" runat="server"><asp:ImageButton ID="tt" runat="server" AlternateText="Info" /></asp:Panel>
    <asp:ImageButton ID="lookup" runat="server" AlternateText="Look up" OnClick="LookUp_Click" />
    <asp:ImageButton ID="default" runat="server" AlternateText="Default" OnClick="Default_Click" />
    <asp:Panel ID="pnLeftMenu2" runat="server"></asp:Panel>
    <asp:Panel ID="pnLeftMenu" runat="server">
        <asp:LinkButton ID="lbtnDuongDi2" runat="server" Text="Route" />
        <asp:LinkButton ID="lbtnDiDong2" runat="server" Text="Mobile" />
        <asp:LinkButton ID="lbtnHuongDan2" runat="server" Text="Guide" />
        <asp:LinkButton ID="lbtnLienHe2" runat="server" Text="Contact" />
        <asp:Label ID="lblDistance" runat="server" />
    </asp:Panel>
    <div id="mapDiv" style="width:1024px;height:600px"></div>
    <uc:Mobile ID="tabdidong" runat="server" />
    <uc:Guide ID="tabhuongdan" runat="server" />
    <uc:Contact ID="tablienhe" runat="server" />
    <asp:Panel ID="pnFootertd" runat="server"></asp:Panel>
</form>
</body>
</html>
