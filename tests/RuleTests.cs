using System.Collections.Generic;
using System.Data;
using BRATALOR.Utility.Tree;
using Xunit;

namespace ExtModuleCMS.Tests
{
    public class RuleTests
    {
        [Theory]
        [InlineData("CN", "CN", true)]   // the node itself
        [InlineData("CN", "NJ", true)]   // a descendant two levels down
        [InlineData("NJ", "CN", false)]  // an ancestor is not under its descendant
        [InlineData("CN", "US", false)]  // another branch
        [InlineData("CN", "XX", false)]  // a code not in the set
        public void TreeSetIsChildByCode(string parentCode, string childCode, bool expected)
        {
            TreeSet tree = new TreeSet();
            tree.Add(1, 0, "CN", "中国");
            tree.Add(2, 1, "JS", "江苏");
            tree.Add(3, 2, "NJ", "南京");
            tree.Add(4, 0, "OS", "海外");
            tree.Add(5, 4, "US", "美国");
            Assert.Equal(expected, tree.IsChildByCode(parentCode, childCode));
        }

        /// <summary>The edit page checks title, column, size, height and order in that order (the fields after the
        /// checked one are bad too, so an earlier message must win); sizes, heights and orders must be integers
        /// (ValidationUtility.IsInteger, signed allowed). A failed check saves nothing.</summary>
        [Theory]
        [InlineData("", "", "", "", "", "标题不能为空!")]
        [InlineData("字段", "", "", "", "", "数据库字段名称'{0}'必需!")]
        [InlineData("字段", "Rights", "", "x", "x", "文本框大小不能为空!")]
        [InlineData("字段", "Rights", "1.5", "", "", "您录入的文本框大小必须是整数!")]
        [InlineData("字段", "Rights", "+30", "", "x", "图像的高度必须是整数!")]
        [InlineData("字段", "Rights", "30", "abc", "", "高度必须是整数!")]
        [InlineData("字段", "Rights", "30", "2", "", "显示顺序不能为空!")]
        [InlineData("字段", "Rights", "30", "2", "abc", "显示顺序必须是整数!")]
        [InlineData("字段", "Rights", "+30", "2", "-100", null)]
        public void FieldDefinitionChecksInPageOrder(string title, string column, string size, string height, string order, string message)
        {
            int channel, field = FieldDefinitionTests.NewField("TEXTBOX", out channel);
            SiteClient client = FieldDefinitionTests.OpenEdit(field, channel);
            client.Post("btnSaveDefinition", new Dictionary<string, string> { { "txtDisplayName", title },
                { "txtColumnName", column }, { "txtSize", size }, { "txtHeight", height }, { "txtOrder", order } });
            DataRow row = SiteClient.Query("select FieldDisplayName, FieldSize, FieldOrder from CMS_FieldDefinition " +
                "where FieldDefinitionID=@p0", field).Rows[0];
            string saved = string.Join("|", row.ItemArray);
            if (message == null)
            {
                Assert.Contains("FieldDefinitionMainPage.aspx", client.Url);
                Assert.Equal("字段|30|-100", saved);
            }
            else
            {
                Assert.Equal(message, FieldDefinitionTests.Message(client.Html));
                Assert.Equal("测试字段|10|1", saved);
            }
        }
    }
}
