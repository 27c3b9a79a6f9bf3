/*
 * Keeps the signed-in user's UserSession in ASP.NET session state under one fixed key. SaveProfile
 * stores it at sign-in. GetProfile reads it back and raises MissSessionException when it cannot be
 * read or is absent. Logout removes it before ending the forms-authentication sign-in.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace POD.Admin.App.UI
{
    public class Profile
    {
        public const string CONSTR_SESSIONKEY = "USER_SESSION";

        public static bool Logout()
        {
            ClearProfile();
            FormsAuthentication.SignOut();
            return true;
        }

        public static void SaveProfile(POD.Model.UserSession usersession)
        {
            
            HttpContext.Current.Session[Profile.CONSTR_SESSIONKEY] = usersession;
        }

        public static POD.Model.UserSession GetProfile()
        {
            object profile = null;
            try
            {
                profile = HttpContext.Current.Session[Profile.CONSTR_SESSIONKEY];
            }
            catch
            {
                throw new MissSessionException("读取登录信息失败。");
            }

            if (profile == null)
            {
                throw new MissSessionException("读取登录信息失败。");
            }

            // A stored object of another type comes back as null here rather than raising
            // MissSessionException.
            return profile as POD.Model.UserSession;
        }

        public static void ClearProfile()
        {
            object profile = HttpContext.Current.Session[Profile.CONSTR_SESSIONKEY];
            if (profile != null)
                HttpContext.Current.Session.Remove(Profile.CONSTR_SESSIONKEY);

        }

    }
}
