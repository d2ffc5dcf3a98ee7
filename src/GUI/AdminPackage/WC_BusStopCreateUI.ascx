<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WC_BusStopCreateUI.ascx.cs" Inherits="BusMapProject.BUS.GUI.AdminPackage.WC_BusStopCreateUI" %>
<h3>Create stop</h3>
