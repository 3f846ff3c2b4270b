<%@ Page Language="C#" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>内容管理</title>
</head>
<body>
    <h2>内容管理</h2>
    <p>请在频道树中选择一个频道。</p>
    <p><a href="Default.aspx">返回</a></p>
</body>
</html>
