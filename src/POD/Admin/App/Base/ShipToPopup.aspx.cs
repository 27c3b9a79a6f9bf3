/*
 * Adds or edits one ship-to address, chosen by the Mode query value ADD or EDIT, and can fill in
 * coordinates from the address. On first load the title is set. In edit mode the fields are also
 * filled from the record found by Customer and Company. Saving builds the record in GetShipToInfo
 * and writes it with AddShipTo or UpdateShipTo. It then shows a message and redirects to the
 * address list.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using POD.Model;
using POD.BLL;
using POD.Admin.App.UI;
using log4net;
using Anole.Common;

namespace POD.Admin.App.Base
{
    public class ShipToPopup : POD.Admin.App.UI.HostPage
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Label LabTitle;
        protected HtmlGenericControl MessageBar;
        protected TextBox TxtCustomer;
        protected TextBox TxtCompany;
        protected TextBox TxtName;
        protected TextBox TxtAddress;
        protected TextBox TxtAttentionTo;
        protected TextBox TxtIDCard;
        protected TextBox TxtAttentionTo_Phone;
        protected TextBox TxtLongitude;
        protected TextBox TxtLatitude;
        protected Button BtnGetPoints;
        protected Button BtnSave;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {

                if (!IsPostBack)
                {
                    this.SetPageloadDataBind();      
                }
            }
            catch (POD.Admin.App.UI.MissSessionException)
            {
                string urlDirect = HttpUtility.HtmlEncode(GetRootPath() + "/App/Admin/MissSessionWarn.aspx");
                Response.Redirect(urlDirect);
            }
            catch (System.Threading.ThreadAbortException)
            { }
            catch (Exception)
            {
                throw;
            }
        }

        private void SetPageloadDataBind()
        {
            POD.BLL.BaseApp myapp = new BaseApp();
            // Mode matching ignores case. Any other value leaves the title from the markup and the
            // fields empty.
            if (this.q("Mode").ToUpper() == "ADD")
            {
                Head1.Title = "新增收货地址信息";
            }
            else if (this.q("Mode").ToUpper() == "EDIT")
            {
                Head1.Title = "编辑收货地址信息";
                string Customer = q("Customer");
                string Company = q("Company");
                ShipToInfo ST = myapp.GetShipTo(Customer, Company);
                // An unknown Customer and Company pair leaves the fields empty without any
                // message.
                if (ST != null)
                {
                    this.TxtCustomer.Text = ST.Customer;
                    this.TxtCompany.Text = ST.Company;
                    this.TxtName.Text = ST.Name;
                    this.TxtIDCard.Text = ST.AttentionTo_ID;
                    this.TxtAddress.Text = ST.Address;
                    this.TxtAttentionTo.Text = ST.AttentionTo;
                    this.TxtAttentionTo_Phone.Text = ST.AttentionTo_Phone;
                    this.TxtLongitude.Text = ST.Longitude.ToString();
                    this.TxtLatitude.Text = ST.Latitude.ToString();

                }
            }
            // The on-page title copies whichever browser title was set above.
            LabTitle.Text = Head1.Title;
        }


        private ShipToInfo GetShipToInfo()
        {
            
            ShipToInfo ST = new ShipToInfo();
            // Edit starts from the stored record, so fields not on the form keep their values. Add
            // starts from a new object.
            if (this.q("Mode").ToUpper() == "EDIT")
            {
                //编辑
                string Customer = q("Customer");
                string Company = q("Company");
                BaseApp myApp = new BaseApp();
                // In edit mode the key comes from the query string, so changes typed into the
                // Customer and Company boxes are not saved.
                ST = myApp.GetShipTo(Customer, Company);
                if (ST == null)
                    throw new Exception("该送货地址不存在！");
            }
            
            ST.Name = this.TxtName.Text.Trim();
            ST.AttentionTo_ID = this.TxtIDCard.Text.Trim();
            ST.Address = this.TxtAddress.Text.Trim();
            ST.AttentionTo = this.TxtAttentionTo.Text.Trim();
            ST.AttentionTo_Phone = this.TxtAttentionTo_Phone.Text.Trim();
            // Coordinates default to 0 when the text is not a number, e.g. an empty box saves 0.
            ST.Longitude = 0;
            if (Anole.Common.Utils.IsDouble(TxtLongitude.Text.Trim()))
                ST.Longitude = Double.Parse(TxtLongitude.Text.Trim());
            ST.Latitude = 0;
            if (Anole.Common.Utils.IsDouble(TxtLatitude.Text.Trim()))
                ST.Latitude = Double.Parse(TxtLatitude.Text.Trim());
            return ST;

        }

        protected void BtnSave_Click(object sender, EventArgs e)
        {
            BaseApp myApp = new BaseApp();
            try
            {
                string sMsg = string.Empty;
                ShipToInfo ST = GetShipToInfo();
                // Only a new record takes its key from the text boxes.
                if (this.q("Mode").ToUpper() == "ADD")
                {
                    ST.Customer = this.TxtCustomer.Text.Trim();
                    ST.Company = this.TxtCompany.Text.Trim();
                    myApp.AddShipTo(ST);
                    sMsg = "添加成功";
                }
                else if (this.q("Mode").ToUpper() == "EDIT")
                {
                    //编辑
                    myApp.UpdateShipTo(ST);
                    sMsg = "编辑成功";
                }
                // Every Mode ends in this redirect, including one that saved nothing and has an
                // empty message.
                string urlDirect = HostPage.GetRootPath() + "/App/Base/ShipToManage.aspx";
                HostPage.ShowAndRedirect(this.Page, sMsg, urlDirect);
            }
            catch (Exception ex)
            {
                // Errors from building or saving the record keep the popup open and show in
                // MessageBar.
                this.SetMessage(this.MessageBar, ex.Message, POD.Admin.App.UI.HostPage.MessageType.Error);
            }
        }


        protected void BtnGetPoints_Click(object sender, EventArgs e)
        {
            try
            {
                string Address = this.TxtAddress.Text.Trim();
                BaseApp myApp = new BaseApp();
                // The first element goes to latitude and the second to longitude. Fewer than two
                // elements throws, and the error is shown.
                string[] Points = myApp.GetPosttonPoints(Address);

                TxtLatitude.Text = Points[0];
                TxtLongitude.Text=Points[1];
            }
            catch (Exception ex)
            {
                this.SetMessage(this.MessageBar, ex.Message, POD.Admin.App.UI.HostPage.MessageType.Error);
            }
        }
    }
}
