<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WBSProject.aspx.cs" Inherits="RALRENO.WBSProject" %>
<%@ Register Assembly="AGCSA" Namespace="AGCSA" TagPrefix="AGCSA" %>
<!DOCTYPE html>
<html>
<head>
	<title><% GetTitle(); %></title>
</head>
<body>
	<form id="Form1" runat="server">
		<h3><% GetTitle(); %></h3>
		<% ToolBarStart(); TDS(); %><asp:ImageButton ID="cmdBack" runat="server" ToolTip="Back to the examples" OnClick="cmdBack_Click1" />
		<% TDE(true); TDS(); %><asp:ImageButton ID="cmdZoomIn" runat="server" ToolTip="Zoom in" OnClick="cmdZoomIn_Click" />
		<% TDE(false); TDS(); %><asp:ImageButton ID="cmdZoomOut" runat="server" ToolTip="Zoom out" OnClick="cmdZoomOut_Click" />
		<% TDE(true); TDS(); %><asp:ImageButton ID="cmdBluePercentages" runat="server" ToolTip="Hide or show the blue percentages" OnClick="cmdBluePercentages_Click" />
		<% TDE(false); TDS(); %><asp:ImageButton ID="cmdGreenPercentages" runat="server" ToolTip="Hide or show the green percentages" OnClick="cmdGreenPercentages_Click" />
		<% TDE(false); TDS(); %><asp:ImageButton ID="cmdRedPercentages" runat="server" ToolTip="Hide or show the red percentages" OnClick="cmdRedPercentages_Click" />
		<% TDE(true); TDS(); %><asp:ImageButton ID="cmdHelp" runat="server" ToolTip="Help" />
		<% TDE(false); TDS(); %><asp:ImageButton ID="cmdMarkup" runat="server" ToolTip="Show this page's markup" />
		<% TDE(false); TDS(); %><asp:ImageButton ID="cmdCodeBehind" runat="server" ToolTip="Show this page's code-behind" />
		<% TDE(false); ToolBarEnd(); %>
		<% SetRoundedCornerTableStart(1000); %>
		<AGCSA:ActiveGanttCSACtl ID="ActiveGanttCSACtl1" runat="server" OnCustomTierDraw="ActiveGanttCSACtl1_CustomTierDraw" OnViewStateRefreshed="ActiveGanttCSACtl1_ViewStateRefreshed" />
		<% SetRoundedCornerTableEnd(); %>
	</form>
</body>
</html>
