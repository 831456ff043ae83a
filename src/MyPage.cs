/*
 * Base page for data access and shared helpers. Every query opens its own connection on the file
 * named by the DataFile app setting, builds its command through Command, and disposes both
 * afterwards, so no connection is kept between calls. The remaining helpers check requests, client
 * IPs and hours, and build HTML fragments such as paging bars, notices, polls and friend links.
 */
using System;
using System.Configuration;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using Mono.Data.Sqlite;

namespace Privetra
{
/// <summary>
/// 页面基类: 数据访问与公用函数
/// </summary>
public class MyPage : System.Web.UI.Page
{
	public string[] SysInfo;
	public string ErrMsg;

	private static SqliteConnection OpenConnection()
	{
		return Jet.JetDb.Open(HttpContext.Current.Server.MapPath("~/" + ConfigurationManager.AppSettings["DataFile"]));
	}

	public bool CheckConnection()
	{
		try
		{
			// Any failure, including a missing file or table, yields false.
			GetDataTable("select top 1 Info from [XK_System]");
			return true;
		}
		catch (Exception)
		{
			return false;
		}
	}

	public DataTable GetDataTable(string sql, params object[] values)
	{
		using (SqliteConnection conn = OpenConnection())
		using (SqliteCommand cmd = Command(conn, sql, values))
		{
			DataTable dt = new DataTable();
			// The adapter fills the table before the using blocks dispose the command and the
			// connection.
			new SqliteDataAdapter(cmd).Fill(dt);
			return dt;
		}
	}

	public void ExecuteSql(string sql, params object[] values)
	{
		using (SqliteConnection conn = OpenConnection())
		using (SqliteCommand cmd = Command(conn, sql, values))
		{
			cmd.ExecuteNonQuery();
		}
	}

	private static SqliteCommand Command(SqliteConnection conn, string sql, object[] values)
	{
		// The SQL text passes through Jet.JetDb.ToSqlite first. The values are added without names
		// and in the order given, so the n-th value fills the n-th ? mark.
		SqliteCommand cmd = new SqliteCommand(Jet.JetDb.ToSqlite(sql), conn);
		foreach (object v in values)
		{
			cmd.Parameters.Add(new SqliteParameter(null, v));
		}
		return cmd;
	}

	public string GetValueByKey(string field, string table, string where)
	{
		// field, table and where go into the SQL text as given; the result is "" when no row
		// matches.
		DataTable dt = GetDataTable("select top 1 " + field + " from [" + table + "] where " + where);
		return dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : "";
	}

	/// <summary>
	/// 点击数: 每个浏览器只计一次 (动态内容页与静态页面的脚本共用)
	/// </summary>
	public void AddViewNum(string id)
	{
		HttpCookie cookie = Request.Cookies["viewNum" + id];
		// A browser that already sends the viewNum cookie for this id is not counted again. The id
		// goes into the SQL text directly, so it must be digits; the Ajax caller checks this with
		// IsNumeric.
		if (cookie == null)
		{
			ExecuteSql("update [xk_Content] set ViewNum=ViewNum+1 where id=" + id);
			cookie = new HttpCookie("viewNum" + id);
			cookie["viewNum" + id] = "ok";
			Response.Cookies.Add(cookie);
		}
	}

	public void SetupSystemDate()
	{
		// Info is one comma-separated string; the split array is kept in SysInfo and shared
		// through Application["XKArticle"]. An empty XK_System table throws at Rows[0].
		SysInfo = GetDataTable("select top 1 Info from [XK_System]").Rows[0][0].ToString().Split(',');
		Application["XKArticle"] = SysInfo;
	}

	public bool CheckIp()
	{
		long ip = IpNumber(GetUserIp());
		// A client address that is not dotted IPv4 is never allowed.
		if (ip < 0) return false;
		DataTable dt = GetDataTable("select head_ip,foot_ip from [XK_Ip]");
		foreach (DataRow row in dt.Rows)
		{
			// Ranges are inclusive at both ends. A bound that fails to parse becomes -1, so a
			// range with a bad foot_ip never matches.
			if (ip >= IpNumber(row[0].ToString()) && ip <= IpNumber(row[1].ToString())) return true;
		}
		return false;
	}

	private static long IpNumber(string ip)
	{
		string[] parts = ip.Trim().Split('.');
		long n = 0;
		int b;
		if (parts.Length != 4) return -1;
		foreach (string part in parts)
		{
			if (!int.TryParse(part, out b) || b < 0 || b > 255) return -1;
			n = n * 256 + b;
		}
		return n;
	}

	public bool SysOpration(string hours)
	{
		string[] h = hours.Split('|');
		int from, to, now = DateTime.Now.Hour;
		if (h.Length < 2 || !int.TryParse(h[0], out from) || !int.TryParse(h[1], out to)) return false;
		// hours has the form "from|to" and both ends are inclusive. "8|18" is true from 8:00 to
		// 18:59, a range such as "22|6" matches no hour, and a malformed value gives false.
		return now >= from && now <= to;
	}

	public bool ChkForm(string s, int mode)
	{
		// Only mode 1 checks characters; any other mode accepts the string.
		if (mode == 1)
		{
			foreach (string bad in new string[] { "'", "\"", ";", "<", ">", ",", "=", "%", "--" })
			{
				if (s.IndexOf(bad) >= 0) return false;
			}
		}
		return true;
	}

	public string q(string key)
	{
		string v = HttpContext.Current.Request.QueryString[key];
		return v == null ? "" : v.Trim();
	}

	public string SafeRequest(string s)
	{
		// Doubling single quotes keeps the value inside a quoted SQL literal.
		return s.Trim().Replace("'", "''");
	}

	public bool IsNumeric(string s)
	{
		// Only ASCII digits count, so signs, spaces and decimal points fail; null and empty give
		// false.
		if (s == null || s.Length == 0) return false;
		foreach (char c in s)
		{
			if (c < '0' || c > '9') return false;
		}
		return true;
	}

	public string GetUserIp()
	{
		HttpRequest r = HttpContext.Current.Request;
		string ip = r.ServerVariables["HTTP_X_FORWARDED_FOR"];
		// When X-Forwarded-For is present its first address is used; otherwise the result is
		// REMOTE_ADDR.
		return string.IsNullOrEmpty(ip) ? r.ServerVariables["REMOTE_ADDR"] : ip.Split(',')[0].Trim();
	}

	public string getColumnListName(string title, string code)
	{
		if (code.Length <= 4) return title;
		// Two dashes are added per level below the top: code 00010002 gives "├--" and a
		// 12-character code gives "├----".
		return "├" + new string('-', (code.Length / 4 - 1) * 2) + title;
	}

	public string PageList(int pageSize, int pageCount, int page, string[] keys, string[] values)
	{
		string query = "";
		for (int i = 0; i < keys.Length; i++)
		{
			query += "&" + keys[i] + "=" + Server.UrlEncode(values[i]);
		}
		// keys and values are parallel arrays. A pageCount below 1 is shown as 1, and each link is
		// ?page=N followed by the encoded pairs.
		pageCount = pageCount < 1 ? 1 : pageCount;
		StringBuilder sb = new StringBuilder();
		sb.Append(page > 1 ? "<a href=\"?page=1" + query + "\">首页</a> <a href=\"?page=" + (page - 1) + query + "\">上一页</a> " : "首页 上一页 ");
		sb.Append(page < pageCount ? "<a href=\"?page=" + (page + 1) + query + "\">下一页</a> <a href=\"?page=" + pageCount + query + "\">尾页</a> " : "下一页 尾页 ");
		sb.Append("每页" + pageSize + "条 " + page + "/" + pageCount + "页");
		return sb.ToString();
	}

	public string CutTitle(string s, int len)
	{
		return s.Length > len ? s.Substring(0, len) + "…" : s;
	}

	/// <summary>
	/// 标题颜色: 与文章编辑页 ddlContentColor 的取值对应
	/// </summary>
	public string TitleAddColor(int color, string title)
	{
		string[] colors = { "", "#FF0000", "#0000FF", "#008000", "#FF6600", "#800080" };
		// Index 0, or any value outside 1 to 5, returns the title without a font tag.
		if (color <= 0 || color >= colors.Length) return title;
		return "<font color=\"" + colors[color] + "\">" + title + "</font>";
	}

	public string Load_Placard(int n)
	{
		// An n of 0 or less lists every notice.
		DataTable dt = GetDataTable((n > 0 ? "select top " + n : "select") + " id,Title,AddTime from [XK_Placard] order by AddTime desc,id desc");
		StringBuilder sb = new StringBuilder("<ul>");
		foreach (DataRow row in dt.Rows)
		{
			sb.Append("<li><a href=\"/ViewPlacard.aspx?id=" + row[0] + "\" target=\"_blank\">" + HttpUtility.HtmlEncode(row[1].ToString()) + "</a></li>");
		}
		return sb.Append("</ul>").ToString();
	}

	public string SiteVote()
	{
		DataTable dt = GetDataTable("select top 1 Title,VoteItem,VoteNum from [XK_Vote] order by id desc");
		if (dt.Rows.Count < 1) return "";
		string[] items = dt.Rows[0][1].ToString().Split('|');
		string[] nums = dt.Rows[0][2].ToString().Split('|');
		StringBuilder sb = new StringBuilder("<div class=\"voteTitle\">" + HttpUtility.HtmlEncode(dt.Rows[0][0].ToString()) + "</div><ul>");
		for (int i = 0; i < items.Length; i++)
		{
			// Each radio value is the option's index, and a count missing from VoteNum shows as 0.
			sb.Append("<li><input type=\"radio\" name=\"vote\" value=\"" + i + "\">" + HttpUtility.HtmlEncode(items[i]) + " (" + (i < nums.Length ? nums[i] : "0") + ")</li>");
		}
		return sb.Append("</ul>").ToString();
	}

	public string GetColumnFriend(string columnId)
	{
		return FriendLinks("ColumnId=? and State=1", Convert.ToInt32(columnId));
	}

	/// <summary>
	/// 友情链接: 文字链接(Style=0)在前, 图片链接(Style=1)在后
	/// </summary>
	public string FriendLinks(string where, params object[] values)
	{
		// where must use ? marks that match values in order.
		DataTable dt = GetDataTable("select LinkName,LinkURL,LinkInfo,LinkImgPath,Style from [XK_FriendLink] where " + where + " order by Style,OrderNum desc", values);
		StringBuilder sb = new StringBuilder();
		foreach (DataRow row in dt.Rows)
		{
			string name = HttpUtility.HtmlEncode(row[0].ToString());
			sb.Append("<a href=\"" + HttpUtility.HtmlEncode(row[1].ToString()) + "\" target=\"_blank\" title=\"" + HttpUtility.HtmlEncode(row[2].ToString()) + "\">");
			sb.Append(row[4].ToString() == "1" ? "<img src=\"" + HttpUtility.HtmlEncode(row[3].ToString()) + "\" alt=\"" + name + "\" border=\"0\">" : name);
			sb.Append("</a> ");
		}
		return sb.ToString();
	}

	public string ConInSideLink(string content, string columnId)
	{
		DataTable dt = GetDataTable("select LinkName,LinkURL from [XK_FriendLink] where ColumnId=? and State=1", Convert.ToInt32(columnId));
		foreach (DataRow row in dt.Rows)
		{
			string name = row[0].ToString();
			// Only the first occurrence of each name is linked, and empty names are skipped.
			int at = name.Length > 0 ? content.IndexOf(name) : -1;
			if (at >= 0)
			{
				content = content.Substring(0, at) + "<a href=\"" + HttpUtility.HtmlEncode(row[1].ToString()) + "\" target=\"_blank\">" + name + "</a>" + content.Substring(at + name.Length);
			}
		}
		return content;
	}
}
}
