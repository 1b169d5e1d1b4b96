<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MSProject11.aspx.cs" Inherits="RALRENO.MSProject11" %>
<%@ Register Assembly="AGCSA" Namespace="AGCSA" TagPrefix="AGCSA" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<title><% GetTitle(); %></title>
</head>
<body>
	<form id="form1" runat="server">
		<h3><% GetTitle(); %></h3>
		<% ToolBarStart(); TDS(); %><asp:ImageButton ID="cmdBack" runat="server" ToolTip="Back to the examples" OnClick="cmdBack_Click" />
		<% TDE(true); TDS(); %><asp:ImageButton ID="cmdZoomIn" runat="server" ToolTip="Zoom in" OnClick="cmdZoomIn_Click" />
		<% TDE(false); TDS(); %><asp:ImageButton ID="cmdZoomOut" runat="server" ToolTip="Zoom out" OnClick="cmdZoomOut_Click" />
		<% TDE(true); TDS(); %><asp:DropDownList ID="cboFile" runat="server" ToolTip="Microsoft Project 2003 file" />
		<% TDE(false); TDS(); %><asp:ImageButton ID="cmdOpen" runat="server" ToolTip="Open the chosen file" OnClick="cmdOpen_Click" />
		<% TDE(true); TDS(); %><asp:ImageButton ID="cmdMarkup" runat="server" ToolTip="Show this page's markup" />
		<% TDE(false); TDS(); %><asp:ImageButton ID="cmdCodeBehind" runat="server" ToolTip="Show this page's code-behind" />
		<% TDE(false); ToolBarEnd(); %>
		<% SetRoundedCornerTableStart(1000); %>
		<asp:Label ID="lblFileName" runat="server" />
		<AGCSA:ActiveGanttCSACtl ID="ActiveGanttCSACtl1" runat="server" OnCustomTierDraw="ActiveGanttCSACtl1_CustomTierDraw" OnViewStateRefreshed="ActiveGanttCSACtl1_ViewStateRefreshed" />
		<% SetRoundedCornerTableEnd(); %>
	</form>
</body>
</html>
