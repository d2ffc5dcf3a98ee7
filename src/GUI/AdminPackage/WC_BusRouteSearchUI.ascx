<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WC_BusRouteSearchUI.ascx.cs" Inherits="BusMapProject.BUS.GUI.AdminPackage.WC_BusRouteSearchUI" %>
<h3>Search routes</h3>
