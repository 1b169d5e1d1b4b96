<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head>
	<title>Gantt chart examples</title>
</head>
<body>
	<h3>Gantt chart examples</h3>
	<ul>
		<li><a href="MSProject11.aspx">A Microsoft Project 2003 file as a chart</a></li>
		<li><a href="MSProject14.aspx">A Microsoft Project 2010 file as a chart</a></li>
		<li><a href="WBSProject.aspx">A WBS project from the database</a></li>
	</ul>
</body>
</html>
