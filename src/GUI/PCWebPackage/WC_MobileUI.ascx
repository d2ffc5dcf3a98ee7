<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WC_MobileUI.ascx.cs" Inherits="BusMapProject.BUS.GUI.PCWebPackage.WC_MobileUI" %>
<h3>Mobile</h3>
