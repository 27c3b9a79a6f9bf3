/*
 * Imports ship-to data from an Excel file in two steps. BtnUpload checks the posted file and saves
 * it under ~/Temp with a GUID name, storing that name in HidFileName and setting HidIsUploadFile
 * to "1". BtnBindImportInfo then passes the stored name to GetImportShipToInfo and shows the
 * returned rows with their valid or invalid flag. The hidden fields carry this state across
 * postbacks, and BtnBindImportInfo works from whatever name HidFileName holds. The client-side
 * BtnUpdate is shown only while imported rows are displayed.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using POD.Admin.App.UI;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
namespace POD.Admin.App.Base
{
    public partial class ShiptoInfoUpdate : HostPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!IsPostBack)
                {
                    // First load resets the upload state: no file name, flag "0" and the update
                    // button hidden. HidUserID exposes the current user's ID to the page.
                    HidFileName.Value = "";
                    this.BtnUpdate.Visible = false; 
                    HidIsUploadFile.Value = "0";
                    HidUserID.Value = GetCurrentID().ToString();
                }
            }
            catch (MissSessionException)
            {
                string url = Server.HtmlEncode(GetRootPath() + "/App/Admin/MissSessionWarn.aspx");
                Response.Redirect(url);
            }
            catch (System.Threading.ThreadAbortException)
            {
                //不作任何处理
            }
            catch (Exception)
            {
                throw;
            }
        }
        protected void BtnUpload_Click(object sender, EventArgs e)
        {
            try
            {
                if (FUExcel.HasFile == false) //HasFile用来检查FileUpload是否有文件
                {
                    SetMessage(MessageBar, "请选择要上传的文件！", HostPage.MessageType.Error);
                    return;
                }

                //extension获取上传文件的扩展名
                string extension = System.IO.Path.GetExtension(FUExcel.FileName).ToLower();

                if (!extension.Equals(".xls") && !extension.Equals(".xlsx"))
                {
                    SetMessage(MessageBar, "文件类型错误，仅限excel文件（扩展名为.xls或.xlsx），请确认！", HostPage.MessageType.Error);
                    return;
                }

                // 2097152 bytes is 2 × 1024 × 1024, the 2M in the message. A file of exactly that
                // size is accepted because the test is strictly greater than.
                if (FUExcel.FileBytes.Length > 2097152) //4.3M限制=4505620B 3.5M 限制 3670016B.2M 限制2097152
                {
                    SetMessage(MessageBar, "上传的文件大小不能超过2M！", HostPage.MessageType.Error);
                    return;
                }

                // A fresh lowercase GUID per upload gives each saved file its own name while
                // keeping the original extension, e.g. ~/Temp/<guid>.xlsx.
                string virtualPath = string.Format("~/Temp/{0}{1}", Guid.NewGuid().ToString().ToLower(), extension);

                FUExcel.PostedFile.SaveAs(Server.MapPath(virtualPath));

                // Only the bare file name is kept, not the mapped server path, and that name is
                // what GetImportShipToInfo later receives.
                HidFileName.Value = System.IO.Path.GetFileName(virtualPath);
                HidIsUploadFile.Value = "1";
                SetMessage(MessageBar, "上传文件成功，请点导入按钮开始导入", HostPage.MessageType.Warning);
            }
            catch (Exception ex)
            {
                SetMessage(MessageBar, ex.Message, HostPage.MessageType.Error);
            }

        }
        protected void BtnBindImportInfo_Click(object sender, EventArgs e)
        {
            try
            {
                POD.BLL.BaseApp ba = new POD.BLL.BaseApp();
                // If nothing was uploaded, HidFileName still holds the empty string set on first
                // load, and that is passed as is.
                DataTable dt = ba.GetImportShipToInfo(GetCurrentID(), HidFileName.Value, "ALL");

                if (dt != null && dt.Rows.Count > 0)
                {
                    MessageBar.Visible = false;
                    // The update button appears only when there are rows to update. It is hidden
                    // again whenever a later bind finds none.
                    this.BtnUpdate.Visible = true;
                    this.GVImportInfo.Visible = true;
                    GVImportInfo.DataSource = dt;
                    GVImportInfo.DataBind();
                }
                else
                {
                    this.GVImportInfo.Visible = false;
                    this.BtnUpdate.Visible = false; 
                    SetMessage(MessageBar, "没有符合条件的信息！", HostPage.MessageType.Warning);
                }
            }
            catch (Exception ex)
            {
                SetMessage(MessageBar, ex.Message, HostPage.MessageType.Error);
            }
        }
        protected void GVImportInfo_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Attributes.Add("onmouseover", "if (!this.selected) this.style.backgroundColor='#eee';");
                e.Row.Attributes.Add("onmouseout", "if (!this.selected) this.style.backgroundColor='#fff';");

                //0无效 1有效
                string isvalid = e.Row.Cells[2].Text;
                // Cell 2 is the validity column by position. Values other than "0" and "1" are
                // left as they are.
                switch (isvalid)
                {
                    case "0":
                        e.Row.Cells[2].Text = "无效";
                        e.Row.Cells[2].ForeColor = Color.Red;
                        break;
                    case "1":
                        e.Row.Cells[2].Text = "有效";
                        e.Row.Cells[2].ForeColor = Color.Green;
                        break;
                    default:
                        break;
                }

            }
        }

    }
}
