<%@ Page Language="C#" AutoEventWireup="true" Inherits="BRATALOR.SystemWebApp.Pub.SamplePage" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>节目投稿</title>
</head>
<body>
    <form method="post" action="TestPub.aspx">
        <table>
            <tr><td>节目名称：</td><td><input type="text" name="VideoName" /></td></tr>
            <tr><td>上档日期：</td><td><input type="text" name="TakeDate" /></td></tr>
            <tr><td>结束日期：</td><td><input type="text" name="DeadLine" /></td></tr>
            <tr><td>投稿人姓名：</td><td><input type="text" name="FullName" /></td></tr>
            <tr><td>电子邮件：</td><td><input type="text" name="Email" /></td></tr>
            <tr><td></td><td><input type="submit" value="提交" /></td></tr>
        </table>
    </form>
</body>
</html>
