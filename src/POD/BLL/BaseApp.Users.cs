/*
 * Manages user accounts and their warehouse and project rights in the POD database. Rights are
 * link rows in user_warehouses and user_projects, which the order and record queries in this class
 * filter by. AddUser and EditUser let only the acting role "Admin" create or edit an Admin
 * account, and keep account ids unique.
 */
using System;
using System.Collections.Generic;
using System.Data;
using POD.Model;

namespace POD.BLL
{
    /// <summary>
    /// 用户与权限
    /// </summary>
    public partial class BaseApp
    {
        /// <summary>
        /// 分页查询用户：账号模糊匹配，用户类型、所属仓库为空时不限
        /// </summary>
        public DataTable GetUserInfos(string userNo, string userType, string warehouse, int pagesize, int pageindex, out int pagecount, out int counts)
        {
            // The account filter is a substring match built as '%' || value || '%', so an empty
            // userNo matches every account, and % or _ inside it act as wildcards. The warehouse
            // filter keeps users linked to that warehouse code through user_warehouses.
            return DbHelper.QueryPage(DbHelper.POD, "select u.id, u.userid, u.pwd, u.username, u.userstatus, u.usertype, u.userrole,"
                + " u.remark, u.createuser, u.createtime from users u where u.userid like '%' || @userno || '%'"
                + " and (@usertype = '' or u.usertype = @usertype) and (@warehouse = '' or exists (select 1 from user_warehouses uw"
                + " join warehouses w on w.id = uw.warehouseid where uw.userid = u.id and w.warehouse = @warehouse))",
                "u.id", pagesize, pageindex, out pagecount, out counts,
                "userno", userNo ?? "", "usertype", userType ?? "", "warehouse", warehouse ?? "");
        }

        /// <summary>
        /// 新增用户：账号重复或非管理员新增管理员时抛出异常；密码有效期为一个周期
        /// </summary>
        public void AddUser(UserInfo user, string actingRole)
        {
            // The role check runs before the duplicate check, so a non-admin adding an Admin gets
            // the role error even if the id is taken. The expiry date comes from NewExpireDate.
            CheckAdminRole(user.Role, actingRole);
            if (GetUserByUserID(user.UserID) != null)
                throw new Exception("用户名" + user.UserID + "已存在！");
            DbHelper.Execute(DbHelper.POD, "insert into users (userid, pwd, username, userstatus, usertype, userrole, remark, createuser, createtime, expiredate)"
                + " values (@userid, @pwd, @username, @status, @type, @role, @remark, @createuser, now(), @expire)",
                "userid", user.UserID, "pwd", user.Pwd ?? "", "username", user.UserName ?? "", "status", user.Status, "type", user.UserType,
                "role", user.Role, "remark", user.Remark ?? "", "createuser", user.CreateUser ?? "", "expire", NewExpireDate());
        }

        /// <summary>
        /// 编辑用户：账号不得与他人重复，非管理员不能编辑管理员；角色不可修改
        /// </summary>
        public void EditUser(UserInfo user, string actingRole)
        {
            // The role is checked against the stored user, not the submitted one. The update
            // writes neither userrole nor pwd. Keeping one's own id passes, because the conflict
            // test compares the row ids.
            CheckAdminRole(GetUser(user.ID).Role, actingRole);
            UserInfo same = GetUserByUserID(user.UserID);
            if (same != null && same.ID != user.ID)
                throw new Exception("用户名" + user.UserID + "已存在！");
            DbHelper.Execute(DbHelper.POD, "update users set userid = @userid, username = @username, userstatus = @status, usertype = @type,"
                + " remark = @remark where id = @id",
                "userid", user.UserID, "username", user.UserName ?? "", "status", user.Status, "type", user.UserType,
                "remark", user.Remark ?? "", "id", user.ID);
        }

        public void RemoveUser(int id)
        {
            // Deletes only the users row; this statement leaves user_warehouses and user_projects
            // unchanged.
            DbHelper.Execute(DbHelper.POD, "delete from users where id = @id", "id", id);
        }

        public DataTable GetWarehouses()
        {
            return DbHelper.Query(DbHelper.POD, "select id, warehouse, warehousename from warehouses order by warehouse");
        }

        public DataTable GetProjects()
        {
            return DbHelper.Query(DbHelper.POD, "select id, project, projectname from projects order by project");
        }

        public DataTable GetUserWarehouses(int userId)
        {
            return DbHelper.Query(DbHelper.POD, "select w.id as warehouseid, w.warehouse, w.warehousename from user_warehouses uw"
                + " join warehouses w on w.id = uw.warehouseid where uw.userid = @userid order by w.warehouse", "userid", userId);
        }

        public DataTable GetUserProjects(int userId)
        {
            return DbHelper.Query(DbHelper.POD, "select p.id as projectid, p.project, p.projectname from user_projects up"
                + " join projects p on p.id = up.projectid where up.userid = @userid order by p.project", "userid", userId);
        }

        /// <summary>
        /// 以所选仓库替换用户的仓库权限
        /// </summary>
        public void SaveUserWarehouseRights(int userId, List<int> warehouseIds)
        {
            // The delete and insert run in one Execute call, and unnest expands the id array into
            // one row per warehouse. Example: ids [3, 5] for user 7 gives rows (7,3) and (7,5),
            // and an empty list leaves the user with no warehouse rights.
            DbHelper.Execute(DbHelper.POD, "delete from user_warehouses where userid = @userid;"
                + " insert into user_warehouses (userid, warehouseid) select @userid, unnest(@ids)", "userid", userId, "ids", warehouseIds.ToArray());
        }

        /// <summary>
        /// 以所选项目替换用户的项目权限
        /// </summary>
        public void SaveUserProjectRights(int userId, List<int> projectIds)
        {
            // Follows the same replace pattern as warehouse rights; an empty list removes every
            // project right.
            DbHelper.Execute(DbHelper.POD, "delete from user_projects where userid = @userid;"
                + " insert into user_projects (userid, projectid) select @userid, unnest(@ids)", "userid", userId, "ids", projectIds.ToArray());
        }

        /// <summary>
        /// 有用户所属的仓库
        /// </summary>
        public DataTable GetUserBelongWarehouses()
        {
            // distinct merges a warehouse linked to several users into one row, and warehouses
            // with no link are absent.
            return DbHelper.Query(DbHelper.POD, "select distinct w.warehouse, w.warehousename from user_warehouses uw"
                + " join warehouses w on w.id = uw.warehouseid order by w.warehouse");
        }

        /// <summary>
        /// 只有管理员可以新增或编辑管理员
        /// </summary>
        private static void CheckAdminRole(string role, string actingRole)
        {
            // Role names compare exactly and case-sensitively. A target that is not "Admin" passes
            // for any acting role, including null.
            if (role == "Admin" && actingRole != "Admin")
                throw new Exception("只有管理员才能新增或编辑管理员账号！");
        }

        /// <summary>
        /// 管理员所属仓库（给出仓库时只取该仓库）中的POD用户
        /// </summary>
        public DataTable GetPodUserByAdminID(string warehouse, int adminId)
        {
            // Returns active users of type "1" (status "1") that share at least one warehouse with
            // the admin. distinct removes the repeat a user would get for each shared warehouse.
            // The user column reads as id(name).
            return DbHelper.Query(DbHelper.POD, "select distinct u.userid, u.userid || '(' || u.username || ')' as \"user\" from users u"
                + " join user_warehouses uw on uw.userid = u.id join warehouses w on w.id = uw.warehouseid"
                + " where u.usertype = '1' and u.userstatus = '1' and (@warehouse = '' or w.warehouse = @warehouse)"
                + " and uw.warehouseid in (select warehouseid from user_warehouses where userid = @adminid) order by u.userid",
                "warehouse", warehouse ?? "", "adminid", adminId);
        }
    }
}
