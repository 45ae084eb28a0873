<%@ Page Language="C#" %>
<%-- Placeholder for the discharge details page of the larger hospital program, which is not part of
     this project; the investigation page's Back button comes here. --%>
<!DOCTYPE html>
<html>
<head><title>Discharge Details (placeholder)</title></head>
<body>
    <h1>Discharge Details (placeholder)</h1>
    <p>This page belongs to the larger hospital program.</p>
    <p><a href="VC_InvestigationEntry.aspx">Back to Investigation Entry</a></p>
</body>
</html>
