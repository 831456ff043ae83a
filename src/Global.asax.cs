/*
 * Gives each request's thread a zh-CN culture whose short date pattern is yyyy-M-d, so dates
 * formatted during the request follow that pattern.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Web;

namespace Privetra
{
    public class Global : HttpApplication
    {
        protected void Application_BeginRequest(object sender, EventArgs e)
        {
            // 短日期为 yyyy-M-d: 生成的内容页放在 ArticleView/yyyy-M-d/ 下, 用 ../../ 回到根目录
            CultureInfo culture = new CultureInfo("zh-CN");
            culture.DateTimeFormat.ShortDatePattern = "yyyy-M-d";
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }
}
