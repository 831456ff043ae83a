-- Privetra: SQLite schema and seed.  sqlite3 web/App_Data/xk.db < web/App_Data/xk.sql
-- Dates are TEXT 'yyyy-MM-dd HH:mm:ss' (Mono.Data.Sqlite throws on DATETIME columns holding '1990-1-1').
-- Passwords and answers hold lower(md5(text)).Substring(8,16).

CREATE TABLE XK_System (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  Info TEXT DEFAULT '', Source TEXT DEFAULT '', BadWord TEXT DEFAULT '',
  ColumnNum INTEGER DEFAULT 0, TopicNum INTEGER DEFAULT 0, RegUser INTEGER DEFAULT 0,
  MangerTopicNum INTEGER DEFAULT 0, ReviewNum INTEGER DEFAULT 0);

-- Code: 4-character segments, '0001' top, '00010001' its child. Type 1 = DisList column (its articles get IsDis=1).
-- StyleId: list renderer 0 text, 1 info, 2 image, 3 image+info.
CREATE TABLE XK_Column (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  Title TEXT DEFAULT '', Code TEXT DEFAULT '', Type INTEGER DEFAULT 0, IsTop INTEGER DEFAULT 0,
  IsOut INTEGER DEFAULT 0, OutUrl TEXT DEFAULT '', StyleId INTEGER DEFAULT 0, Info TEXT DEFAULT '',
  CountNum INTEGER DEFAULT 0, ViewNum INTEGER DEFAULT 0, MangerNum INTEGER DEFAULT 0);

CREATE TABLE XK_Content (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  Title TEXT DEFAULT '', Author TEXT DEFAULT '', AuthorId INTEGER DEFAULT 0, Content TEXT DEFAULT '',
  KeyWord TEXT DEFAULT '', ColumnId INTEGER DEFAULT 0, ColumnName TEXT DEFAULT '', ColumnCode TEXT DEFAULT '',
  TColor INTEGER DEFAULT 0, IsImg INTEGER DEFAULT 0, Img TEXT DEFAULT '', IsTop INTEGER DEFAULT 0,
  IsDis INTEGER DEFAULT 0, OutUrl TEXT DEFAULT '', IsOut INTEGER DEFAULT 0, IsPass INTEGER DEFAULT 0,
  IsDel INTEGER DEFAULT 0, Source TEXT DEFAULT '', SourceUrl TEXT DEFAULT '', Summary TEXT DEFAULT '',
  Byte INTEGER DEFAULT 0, ViewNum INTEGER DEFAULT 0, CommentNum INTEGER DEFAULT 0,
  AddDate TEXT DEFAULT (datetime('now','localtime')));

CREATE TABLE XK_Review (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  ArticleId INTEGER DEFAULT 0, UserName TEXT DEFAULT '', Content TEXT DEFAULT '', IsPass INTEGER DEFAULT 0,
  AddDate TEXT DEFAULT (datetime('now','localtime')));

CREATE TABLE XK_User (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  Reg_Name TEXT DEFAULT '', Reg_Pass TEXT DEFAULT '', Email TEXT DEFAULT '', Question TEXT DEFAULT '',
  Answer TEXT DEFAULT '', Sex INTEGER DEFAULT 0, HomePage TEXT DEFAULT '', QQ INTEGER DEFAULT 0,
  ICQ INTEGER DEFAULT 0, MSN TEXT DEFAULT '', UserName TEXT DEFAULT '',
  BirtDay TEXT DEFAULT (datetime('now','localtime')), ComeFrom TEXT DEFAULT '', RegIP TEXT DEFAULT '',
  State INTEGER DEFAULT 0, User_Group INTEGER DEFAULT 1, Login INTEGER DEFAULT 0, PostTotal INTEGER DEFAULT 0,
  RegTime TEXT DEFAULT (datetime('now','localtime')));

-- Setting as Usergroup.aspx.cs Button1_Click writes it, 11 fields:
--   ,,{login hours a|b},{IsClose},{votes},{reviews},{may review},{reviews checked},{may post},{posts checked},{num}
-- A member's session array (LoginBar) is id,name,GroupName,IsLogin,+Setting+,RegTime: 16 entries;
-- users[6] login hours, users[12] may post, users[13] posts checked.
-- Appear.aspx.cs: ispass = (users[13]=="1") ? 0 : 1, so "1" in the posts-checked field means a member's
-- post waits for review. Group 1 (new members) keeps the page's default (1: posts wait); group 2 posts pass at once.
CREATE TABLE XK_UserGroup (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  GroupName TEXT DEFAULT '', Setting TEXT DEFAULT '', IsLogin INTEGER DEFAULT 0, UserTotal INTEGER DEFAULT 0);

-- Setting: ',01,02,...,' leftMenu codes (chkPower); Column_Setting: ',{column id}{1-4},...'
-- (1 add, 2 pass/move/recycle, 3 edit, 4 delete). cookiess holds the logged-in master's id.
CREATE TABLE XK_Master (
  Master_Id INTEGER PRIMARY KEY AUTOINCREMENT,
  Master_Name TEXT DEFAULT '', Master_Password TEXT DEFAULT '', State INTEGER DEFAULT 0,
  Setting TEXT DEFAULT '', Column_Setting TEXT DEFAULT '', cookiess TEXT DEFAULT '',
  lastime TEXT DEFAULT (datetime('now','localtime')), lastip TEXT DEFAULT '');

-- Column order matters: Manager_Template reads select * by position.
CREATE TABLE XK_Template (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  Temp_Name TEXT DEFAULT '', Page_Css TEXT DEFAULT '', Page_Head TEXT DEFAULT '', Page_Foot TEXT DEFAULT '',
  Page_Index TEXT DEFAULT '', Page_List TEXT DEFAULT '', Page_View TEXT DEFAULT '', IsDefault INTEGER DEFAULT 0);

CREATE TABLE XK_ArticleTemplate (
  id INTEGER PRIMARY KEY AUTOINCREMENT, Title TEXT DEFAULT '', Content TEXT DEFAULT '');

-- Setting: column code ('0000' all)|style 0-4|rows|type 0-3|title length|show column|show date|per row|width|height
CREATE TABLE XK_JsFile (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  Title TEXT DEFAULT '', Info TEXT DEFAULT '', FileName TEXT DEFAULT '', Setting TEXT DEFAULT '');

-- ColumnId 0 = home page; Style 0 text link, 1 image link; State 1 approved.
CREATE TABLE XK_FriendLink (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  LinkName TEXT DEFAULT '', LinkURL TEXT DEFAULT '', LinkInfo TEXT DEFAULT '', LinkImgPath TEXT DEFAULT '',
  ColumnId INTEGER DEFAULT 0, OrderNum INTEGER DEFAULT 0, State INTEGER DEFAULT 0, Style INTEGER DEFAULT 0);

CREATE TABLE XK_Placard (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  Title TEXT DEFAULT '', Content TEXT DEFAULT '', AddTime TEXT DEFAULT (datetime('now','localtime')));

CREATE TABLE XK_Ip (
  id INTEGER PRIMARY KEY AUTOINCREMENT, head_ip TEXT DEFAULT '', foot_ip TEXT DEFAULT '');

-- VoteItem and VoteNum: '|'-separated options and their counts, in the same order.
CREATE TABLE XK_Vote (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  Title TEXT DEFAULT '', VoteItem TEXT DEFAULT '', VoteNum TEXT DEFAULT '',
  AddTime TEXT DEFAULT (datetime('now','localtime')));

-- Info, 20 fields: 0 name, 1 open, 2 closed message, 3 open-hours check, 4 open hours, 5 online shown,
-- 6 online minutes, 7 registration open, 8 one account per e-mail, 9 new members wait for approval (0 no),
-- 10 list page size, 11 site URL, 12 e-mail, 13 mail user, 14 mail password, 15 SMTP server,
-- 16 keywords, 17 description (no ASCII comma), 18 1 dynamic pages / 0 static HTML, 19 reviews open.
-- Source: 'name=url;name=url'. Counts match the seed below.
INSERT INTO XK_System (Info, Source, BadWord, ColumnNum, TopicNum, RegUser, MangerTopicNum, ReviewNum) VALUES (
  'Privetra文章站,1,网站维护中,0,0|23,1,20,1,1,0,20,http://127.0.0.1:8080/,webmaster@example.com,webmaster,,127.0.0.1,文章|资讯,Privetra文章站：文章与资讯,1,1',
  '示例网=http://www.example.com/', '', 4, 5, 1, 0, 1);

INSERT INTO XK_Column (id, Title, Code, Type, IsTop, StyleId, Info, CountNum, ViewNum) VALUES
  (1, '新闻资讯', '0001', 0, 1, 0, '站内新闻与资讯', 2, 0),
  (2, '国内新闻', '00010001', 0, 0, 1, '国内新闻', 1, 0),
  (3, '图片文章', '0002', 0, 1, 2, '带图片的文章', 1, 0),
  (4, '专题', '0003', 1, 0, 0, '专题栏目', 1, 0);

INSERT INTO XK_UserGroup (id, GroupName, Setting, IsLogin, UserTotal) VALUES
  (1, '注册会员', ',,0|23,1,10,10,1,1,1,1,0', 1, 1),
  (2, '高级会员', ',,0|23,1,20,20,1,0,1,0,0', 1, 0),
  (3, '待审会员', ',,0|23,1,5,5,1,1,0,1,0', 1, 0),
  (4, '禁止会员', ',,0|23,1,0,0,0,1,0,1,0', 0, 0);

-- test / test123, answer test
INSERT INTO XK_User (id, Reg_Name, Reg_Pass, Email, Question, Answer, Sex, UserName, BirtDay, RegIP, State, User_Group, PostTotal, RegTime) VALUES
  (1, 'test', 'a6afbbcbf8be7668', 'test@example.com', '我的用户名?', '4621d373cade4e83', 1, '测试', '1990-01-01', '127.0.0.1', 1, 1, 1, '2026-12-01 08:00:00');

-- admin / admin888, every right
INSERT INTO XK_Master (Master_Id, Master_Name, Master_Password, State, Setting, Column_Setting, lastip) VALUES
  (1, 'admin', '469e80d32c0559f8', 1, ',01,02,03,04,11,12,13,14,21,22,31,32,41,42,43,44,45,',
   ',11,12,13,14,21,22,23,24,31,32,33,34,41,42,43,44,', '127.0.0.1');

INSERT INTO XK_Content (id, Title, Author, AuthorId, Content, KeyWord, ColumnId, ColumnName, ColumnCode, IsImg, Img, IsTop, IsDis, IsPass, Source, SourceUrl, Summary, Byte, ViewNum, CommentNum, AddDate) VALUES
  (1, '欢迎访问Privetra文章站', '本站编辑', 0, '<p>Privetra文章站开通了，欢迎注册会员并发表文章。</p>', '欢迎,公告', 1, '新闻资讯', '0001', 0, '', 1, 0, 1, 'Privetra文章站', 'http://127.0.0.1:8080/', '本站开通', 34, 10, 2, '2026-12-01 09:00:00'),
  (2, '国内新闻示例', '本站编辑', 0, '<p>这是一篇国内新闻示例文章。</p>', '新闻', 2, '国内新闻', '00010001', 0, '', 0, 0, 1, 'Privetra文章站', 'http://127.0.0.1:8080/', '国内新闻示例', 20, 5, 0, '2026-12-02 09:00:00'),
  (3, '图片文章示例', '本站编辑', 0, '<p><img src="pic/sample.gif"> 这是一篇图片文章。</p>', '图片', 3, '图片文章', '0002', 1, 'pic/sample.gif', 0, 0, 1, 'Privetra文章站', 'http://127.0.0.1:8080/', '图片文章示例', 43, 8, 0, '2026-12-03 09:00:00'),
  (4, '专题文章示例', '本站编辑', 0, '<p>这是一篇专题文章。</p>', '专题', 4, '专题', '0003', 0, '', 0, 1, 1, 'Privetra文章站', 'http://127.0.0.1:8080/', '专题文章示例', 16, 2, 0, '2026-12-04 09:00:00'),
  (5, '会员文章示例', 'test', 1, '<p>这是会员test发表的文章。</p>', '新闻,会员', 1, '新闻资讯', '0001', 0, '', 0, 0, 1, '', '', '', 21, 1, 0, '2026-12-05 09:00:00');

INSERT INTO XK_Review (ArticleId, UserName, Content, IsPass, AddDate) VALUES
  (1, 'test', '已审核的评论。', 1, '2026-12-06 10:00:00'),
  (1, 'test', '待审核的评论。', 0, '2026-12-06 11:00:00');

INSERT INTO XK_Placard (Title, Content, AddTime) VALUES
  ('本站开通', 'Privetra文章站已开通，欢迎注册会员并发表文章。', '2026-12-01 08:00:00');

INSERT INTO XK_Vote (Title, VoteItem, VoteNum) VALUES ('你最喜欢哪类文章？', '新闻资讯|图片文章|专题', '3|2|1');

INSERT INTO XK_FriendLink (LinkName, LinkURL, LinkInfo, LinkImgPath, ColumnId, OrderNum, State, Style) VALUES
  ('示例网', 'http://www.example.com/', '示例友情链接', '', 0, 1, 1, 0),
  ('Privetra', 'http://127.0.0.1:8080/', '栏目内链', '', 1, 1, 1, 0);

INSERT INTO XK_ArticleTemplate (Title, Content) VALUES ('标准文章', '<p>导语</p><p>正文</p><p>（完）</p>');

INSERT INTO XK_JsFile (Title, Info, FileName, Setting) VALUES ('最新文章', '最新10篇文章', 'new.js', '0000|0|10|0|40|1|1|1|270|224');

-- Default template. Links to generated pages are relative (ArticleList/, ArticleView/, pic/, js/), which the
-- generators rebase for the pages they write below the root; links to .aspx pages start at the root.
-- GetLoginBar opens a <ul> it does not close, so {$LoginBar$} is followed by </ul>.
-- GetArticleList(column, filter 0-4, rows, title length, show column, show date, mode 0 text/1 image, per row);
-- DisList(order, rows, 1 total/2 today, per row).
INSERT INTO XK_Template (Temp_Name, Page_Css, Page_Head, Page_Foot, Page_Index, Page_List, Page_View, IsDefault) VALUES ('标准样式',
'body{margin:0 auto;width:960px;font-size:12px;font-family:宋体,sans-serif}
a{color:#036;text-decoration:none}
#top h1{margin:8px 0}
#menu,#nav,#footer{padding:4px;background:#eee}
#main{overflow:hidden}
.side{float:left;width:240px}
.content{float:right;width:710px}
.box{border:1px solid #ccc;margin:4px 0;padding:4px}
.title{font-weight:bold;background:#ddd;padding:2px}
.titlenav{background:#369}
#loginBarContent{list-style:none;padding:0;overflow:hidden}
#loginBarName,#loginBarPass{width:100px}
#loginBarContent li{float:left}',
'<!DOCTYPE html>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=gb2312">
<title>{$PageTitle$}</title>
<script type="text/javascript" src="/js/common.js"></script>
<style type="text/css">{$PageCSS$}</style>
</head>
<body>
<div id="top"><h1>{$SiteName$}</h1>
<div id="menu"><a href="/default.htm">首页</a> | <a href="/Img_List.aspx">图片文章</a> | <a href="/Search.aspx">站内搜索</a> | <a href="/Register.aspx">注册</a> | <a href="mailto:{$SiteEMail$}">联系我们</a> | <a href="{$SiteUrl$}">{$SiteUrl$}</a></div></div>
<div id="nav">{$PageNav$}</div>
<div id="placard">公告：{$SitePlacard$}</div>
',
'<div id="footer">{$SiteName$} <a href="{$SiteUrl$}">{$SiteUrl$}</a> | <a href="mailto:{$SiteEMail$}">{$SiteEMail$}</a> | 风格：{$SkinName$} | {$SystemVersion$}</div>
</body>
</html>',
'<div id="main">
<div class="side">
<div class="box"><div class="title">会员登陆</div>{$LoginBar$}</ul></div>
<div class="box"><div class="title">网站统计</div>栏目：{$SiteColumnTotal$}<br>文章：{$SiteTopicTotal$}<br>待审：{$SiteMangerTopicTotal$}<br>会员：{$SiteUserTotal$}<br>评论：{$SiteReviewTotal$}</div>
<div class="box"><div class="title">网站调查</div>{$SiteVote$}</div>
<div class="box"><div class="title">专题</div>{$DisList(0,10,1,1)$}</div>
</div>
<div class="content">
<div class="box"><div class="title">推荐文章</div>{$GetArticleList(0,1,10,40,1,1,0,1)$}</div>
<div class="box"><div class="title">最新文章</div>{$GetArticleList(0,0,10,40,1,1,0,1)$}</div>
<div class="box"><div class="title">图片文章</div>{$GetArticleList(0,3,4,16,0,0,1,4)$}</div>
<div class="box"><div class="title">热门文章</div>{$GetArticleList(0,4,10,40,0,0,0,1)$}</div>
</div>
</div>',
'<div id="main">
<div class="side">
<div class="box"><div class="title">会员登陆</div>{$LoginBar$}</ul></div>
<div class="box"><div class="title">栏目导航</div>{$ColumnChild$}</div>
<div class="box"><div class="title">本栏推荐</div>{$GetArticleList({$ColumnId$},1,10,20,0,0,0,1)$}</div>
<div class="box"><div class="title">本栏热门</div>{$GetArticleList({$ColumnId$},4,10,20,0,0,0,1)$}</div>
</div>
<div class="content">
<div class="box"><div class="title">{$ColumnName$}</div>
<div>{$ColumnInfo$} 文章：{$ColumnTopicTotal$} 待审：{$ColumnMangerTopicTotal$}</div>
<div class="titlenav">{$ColumnTitleNav$}</div>
{$TopicList$}
<div>{$PageNumNav$}</div></div>
<div class="box"><div class="title">友情链接</div>{$ColumnFriend$}</div>
</div>
</div>',
'<div id="main">
<div class="side">
<div class="box"><div class="title">会员登陆</div>{$LoginBar$}</ul></div>
<div class="box"><div class="title">相关文章</div>{$CorrList$}</div>
<div class="box"><div class="title">本栏最新</div>{$GetArticleList({$ColumnId$},0,10,20,0,0,0,1)$}</div>
</div>
<div class="content"><div class="box">
<h2>{$ArticleTitle$}</h2>
<div>作者：{$ArticleAuthor$} 来源：{$ArticleFrom$} 时间：{$ArticlePostTime$} 浏览：{$ArticleViewTotal$} 评论：{$ArticleCommentTotal$}</div>
<div>{$ArticleText$}</div>
<div><a href="/Review.aspx?id={$ArticleId$}" target="_blank">查看评论</a></div>
</div></div>
</div>', 1);
