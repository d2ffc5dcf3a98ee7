<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WC_ContactUI.ascx.cs" Inherits="BusMapProject.BUS.GUI.PCWebPackage.WC_ContactUI" %>
<h3>Contact</h3>
