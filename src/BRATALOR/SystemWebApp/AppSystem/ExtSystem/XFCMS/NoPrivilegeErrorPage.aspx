<%@ Page Language="C#" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>内容管理</title>
</head>
<body>
    <h2>没有权限</h2>
    <p>您没有访问该频道的权限。</p>
    <p><a href="Default.aspx">返回</a></p>
</body>
</html>
