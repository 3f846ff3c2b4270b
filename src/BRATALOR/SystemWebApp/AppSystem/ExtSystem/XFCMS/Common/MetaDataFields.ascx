<%@ Control Language="C#" AutoEventWireup="true" Inherits="System_Common_MetaDataFields" %>
<table border="1" cellpadding="3" cellspacing="0">
    <tr><th>映射字段名称 / Column</th><th>说明 / Description</th></tr>
    <tr><td>Title</td><td>标题 / Title</td></tr>
    <tr><td>Creator</td><td>作者 / Creator</td></tr>
    <tr><td>Subject</td><td>主题 / Subject</td></tr>
    <tr><td>Description</td><td>描述 / Description</td></tr>
    <tr><td>Publisher</td><td>出版者 / Publisher</td></tr>
    <tr><td>Contributor</td><td>其他责任者 / Contributor</td></tr>
    <tr><td>Type</td><td>类型 / Type</td></tr>
    <tr><td>Format</td><td>格式 / Format</td></tr>
    <tr><td>Identifier</td><td>标识符 / Identifier</td></tr>
    <tr><td>Source</td><td>来源 / Source</td></tr>
    <tr><td>Language</td><td>语种 / Language</td></tr>
    <tr><td>Relation</td><td>关联 / Relation</td></tr>
    <tr><td>Coverage</td><td>覆盖范围 / Coverage</td></tr>
    <tr><td>Rights</td><td>权限 / Rights</td></tr>
</table>
