-- Demo data: the channel tree, the review workflow and channel 56 with a field of every display type.
-- Run after schema.sql: mariadb xfcms < db/seed.sql
SET NAMES utf8mb4;

INSERT INTO SYS_ResourceTree (ResourceTreeID, ParentID, Code, Name) VALUES
 (1, 0, 'CMSROOT', '内容管理'),
 (10, 1, 'NEWS', '新闻中心'),
 (11, 10, 'NEWS_IMPORT', '导入新闻'),
 (50, 1, 'MEDIA', '媒体资源'),
 (56, 50, 'PROGRAMME', '节目库'),
 (57, 1, 'ARCHIVE', '归档');

-- OrderNumber + 2 is the opUserNameN/opDateN pair a node writes; below -1: commands with no pair.
INSERT INTO CMS_ProcessNode (NodeCode, NodeName, OrderNumber) VALUES
 ('NEW', '新建', -1), ('UPDATE', '修改', 0), ('VERIFY', '审核', 1), ('MARK', '标记', 2),
 ('DELETE', '删除', 3), ('EXPORT', '导出', -2), ('WORD', 'Word', -3);

INSERT INTO CMS_FieldDefinition (FieldDefinitionID, ChannelID, FieldDisplayName, FieldDbColumnName,
  FieldDisplayTypeCode, SubTypeCode, FieldSize, FieldHSize, FieldOrder,
  IsSearchable, IsSortable, IsShown, IsGenerated, RefData) VALUES
 (1, 56, '标题', 'Title', 'TEXTBOX', 'SL', 40, 1, 1, 'Y', 'Y', 'Y', 'Y', NULL),
 (2, 56, '作者', 'Creator', 'TEXTBOX', 'SL', 20, 1, 2, 'Y', 'Y', 'Y', 'Y', NULL),
 (3, 56, '来源', 'Source', 'DROPDOWN', 'N/A', 0, 0, 3, 'Y', 'Y', 'Y', 'Y', NULL),
 (4, 56, '简介', 'Description', 'HTMLBOX', 'N/A', 40, 5, 4, 'N', 'N', 'N', 'Y', NULL),
 (5, 56, '备注', 'Coverage', 'TEXTBOX', 'ML', 40, 3, 5, 'N', 'N', 'N', 'N', NULL),
 (6, 56, '主题', 'Subject', 'LISTBOX', 'SL', 0, 3, 6, 'Y', 'N', 'Y', 'N', NULL),
 (7, 56, '语言', 'Language', 'LISTBOX', 'ML', 0, 3, 7, 'N', 'N', 'N', 'N', NULL),
 (8, 56, '类型', 'Type', 'OPTIONBOX', 'RB', 0, 0, 8, 'Y', 'N', 'Y', 'N', NULL),
 (9, 56, '格式', 'Format', 'OPTIONBOX', 'CB', 0, 0, 9, 'N', 'N', 'N', 'N', NULL),
 (10, 56, '发行地区', 'Publisher', 'TREELOOKUP', 'N/A', 0, 0, 10, 'N', 'N', 'N', 'N', NULL),
 (11, 56, '相关节目', 'Relation', 'DOCUMENT', 'N/A', 20, 1, 11, 'N', 'N', 'N', 'N', '56'),
 (12, 56, '海报', 'Identifier', 'IMAGE', 'N/A', 40, 1, 12, 'N', 'N', 'N', 'Y', NULL),
 (13, 11, '标题', 'Title', 'TEXTBOX', 'SL', 40, 1, 1, 'Y', 'Y', 'Y', 'Y', NULL),
 (14, 11, '作者', 'Creator', 'TEXTBOX', 'SL', 20, 1, 2, 'Y', 'Y', 'Y', 'Y', NULL);

INSERT INTO CMS_FieldLookup (FieldLookupID, FieldDefinitionID, ParentID, LookupText, LookupValue, LookupOrder) VALUES
 (1, 3, 0, '中央台', 'CCTV', 1), (2, 3, 0, '地方台', 'LOCAL', 2), (3, 3, 0, '网络', 'WEB', 3),
 (4, 6, 0, '新闻', 'NEWS', 1), (5, 6, 0, '体育', 'SPORTS', 2), (6, 6, 0, '文艺', 'ARTS', 3),
 (7, 7, 0, '中文', 'zh', 1), (8, 7, 0, '英文', 'en', 2),
 (9, 8, 0, '电影', 'FILM', 1), (10, 8, 0, '电视剧', 'TV', 2), (11, 8, 0, '纪录片', 'DOC', 3),
 (12, 9, 0, '高清', 'HD', 1), (13, 9, 0, '标清', 'SD', 2),
 (14, 10, 0, '中国', 'CN', 1), (15, 10, 14, '北京', 'BJ', 1), (16, 10, 14, '上海', 'SH', 2),
 (17, 10, 0, '海外', 'OS', 2);

INSERT INTO CMS_MetaData (MetaDataID, ChannelID, StatusCode, Title, Creator, Source, Description, Subject,
  Type, Language, Format, Publisher, opUserName1, opDate1) VALUES
 (1, 56, 'NEW', '长江纪行', '张三', 'CCTV', '沿长江而下的纪录片', 'ARTS', 'DOC', 'zh', 'HD', 'CN', 'admin', '2006-11-01 09:00:00'),
 (2, 56, 'VERIFY', '城市足球', '李四', 'LOCAL', '本地足球联赛集锦', 'SPORTS', 'TV', 'zh,en', 'SD', 'SH', 'admin', '2006-11-02 10:00:00'),
 (3, 56, 'NEW', '晚间新闻', '王五', 'WEB', '每日晚间新闻', 'NEWS', 'TV', 'zh', 'HD', 'BJ', 'admin', '2006-11-03 20:00:00'),
 (4, 11, 'NEW', '导入示例', '赵六', NULL, NULL, NULL, NULL, NULL, NULL, NULL, 'admin', '2006-11-04 08:00:00');
UPDATE CMS_MetaData SET opUserName3 = 'admin', opDate3 = '2006-11-05 11:00:00' WHERE MetaDataID = 2;
