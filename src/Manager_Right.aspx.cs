/*
 * Shows the five cached site totals kept in xk_system, which Manager_Reload's Button3 refreshes.
 * The labels are filled by column position: columns, passed topics, waiting topics, registered
 * users and reviews. If the table has no row, the labels keep their markup values. Unlike the
 * other pages, no chkPower call is made here.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Privetra
{
    public class Manager_Right : Admin
    {
        protected Label Label1;
        protected Label Label2;
        protected Label Label3;
        protected Label Label4;
        protected Label Label5;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            Admin_Nav();
            DataTable dt = GetDataTable("select ColumnNum,topicnum,MangerTopicNum,reguser,ReviewNum from [xk_system]");
            if (dt.Rows.Count > 0)
            {
                Label1.Text = dt.Rows[0][0].ToString();
                Label2.Text = dt.Rows[0][1].ToString();
                Label3.Text = dt.Rows[0][2].ToString();
                Label4.Text = dt.Rows[0][3].ToString();
                Label5.Text = dt.Rows[0][4].ToString();
            }
        }
    }
}
