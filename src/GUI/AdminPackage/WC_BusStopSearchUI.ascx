<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WC_BusStopSearchUI.ascx.cs" Inherits="BusMapProject.BUS.GUI.AdminPackage.WC_BusStopSearchUI" %>
<h3>Search stops</h3>
