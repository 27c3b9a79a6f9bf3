/*
 * Reads users by login, by id or by account name, and changes or resets their passwords. The first
 * matching users row is mapped to a UserInfo through ToUserInfo. ChangePassword checks the old
 * password with GetUserInfo first, and only then writes the new password together with an expiry
 * date taken from the PasswordValidDays app setting. ResetPassword leaves the expiry date as it
 * is. GeneratePWD supplies random 8-character passwords.
 */
using System;
using System.Configuration;
using System.Data;
using System.Text;
using POD.Model;

namespace POD.BLL
{
    /// <summary>
    /// 基础业务：账号与密码
    /// </summary>
    public partial class BaseApp
    {
        /// <summary>
        /// One column list is shared by every user query, so ToUserInfo can read each field by
        /// name.
        /// </summary>
        private const string UserColumns = "id, userid, pwd, username, userstatus, usertype, userrole, remark, createuser, createtime, expiredate";

        /// <summary>
        /// 按账号和密码取用户，不匹配时返回null
        /// </summary>
        public UserInfo GetUserInfo(string userId, string pwd)
        {
            return ToUserInfo(DbHelper.Query(DbHelper.POD,
                "select " + UserColumns + " from users where userid = @userid and pwd = @pwd", "userid", userId, "pwd", pwd));
        }

        public UserInfo GetUser(int id)
        {
            return ToUserInfo(DbHelper.Query(DbHelper.POD, "select " + UserColumns + " from users where id = @id", "id", id));
        }

        public UserInfo GetUserByUserID(string userId)
        {
            return ToUserInfo(DbHelper.Query(DbHelper.POD, "select " + UserColumns + " from users where userid = @userid", "userid", userId));
        }

        /// <summary>
        /// 修改密码：原密码不符时抛出异常；成功后密码有效期顺延一个周期
        /// </summary>
        public void ChangePassword(string userId, string oldPwd, string newPwd)
        {
            // The old password is checked by a full lookup, and nothing is written when that check
            // fails.
            if (GetUserInfo(userId, oldPwd) == null)
                throw new Exception("用户名或原密码错误！");
            DbHelper.Execute(DbHelper.POD, "update users set pwd = @pwd, expiredate = @expire where userid = @userid",
                "pwd", newPwd, "expire", NewExpireDate(), "userid", userId);
        }

        public void ResetPassword(int id, string pwd)
        {
            // Execute returns the number of affected rows, so 0 means that no user has this id.
            if (DbHelper.Execute(DbHelper.POD, "update users set pwd = @pwd where id = @id", "pwd", pwd, "id", id) < 1)
                throw new Exception("用户不存在！");
        }

        /// <summary>
        /// 随机生成8位密码
        /// </summary>
        public string GeneratePWD()
        {
            // The alphabet leaves out i, l, o, I, O, 0 and 1, which leaves 23 + 24 + 8 = 55
            // characters.
            const string chars = "abcdefghjkmnpqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ23456789";
            // Seeding from the hash of a new Guid gives different sequences to instances created
            // in quick succession. Each of the 8 picks is uniform over the 55 characters.
            Random random = new Random(Guid.NewGuid().GetHashCode());
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < 8; i++)
                sb.Append(chars[random.Next(chars.Length)]);
            return sb.ToString();
        }

        /// <summary>
        /// 新密码的过期日：今天起加上Web.config中PasswordValidDays天
        /// </summary>
        private static DateTime NewExpireDate()
        {
            // Throws when the setting is missing or is not an integer. ChangePassword then fails
            // after the old password was checked but before the update.
            return DateTime.Now.AddDays(int.Parse(ConfigurationManager.AppSettings["PasswordValidDays"]));
        }

        private static UserInfo ToUserInfo(DataTable dt)
        {
            // When no row matches, callers get null rather than an exception.
            if (dt.Rows.Count < 1)
                return null;
            DataRow dr = dt.Rows[0];
            UserInfo user = new UserInfo();
            user.ID = Convert.ToInt32(dr["id"]);
            user.UserID = dr["userid"].ToString();
            user.Pwd = dr["pwd"].ToString();
            user.UserName = dr["username"].ToString();
            user.Status = dr["userstatus"].ToString();
            user.UserType = dr["usertype"].ToString();
            user.Role = dr["userrole"].ToString();
            user.Remark = dr["remark"].ToString();
            user.CreateUser = dr["createuser"].ToString();
            // Convert.ToDateTime throws on DBNull, so createtime and expiredate must both be set
            // for the mapping to succeed.
            user.CreateTime = Convert.ToDateTime(dr["createtime"]);
            user.ExpireDate = Convert.ToDateTime(dr["expiredate"]);
            return user;
        }
    }
}
