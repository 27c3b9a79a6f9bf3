/*
 * Reads and changes sign-off records, joining POD orders with their signrecords rows. PostRecords
 * lists signed orders within the admin's warehouse and project rights. Reject reverts an order to
 * unsigned, and UpdateSignTime edits the recorded time. UpdateSignInfoToDM copies a record's
 * status, signer and time to the DM database and then flags the POD order as updated.
 * getCallRecord lists an order's calls in time order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using POD.Model;

namespace POD.BLL
{
    /// <summary>
    /// 签收记录与通话记录
    /// </summary>
    public partial class BaseApp
    {
        /// <summary>
        /// 签收记录（已签收、拒收、部分签收、签到的订单），限管理员的仓库和项目；
        /// updatedToDM "0" 未更新DM，"1" 已更新（手动或自动）；日期按记录时间，空为不限
        /// </summary>
        public DataTable PostRecords(string adminId, string orderNo, string warehouse, string project, string loadNo, string podUser, string status, string updatedToDM, string beginDate, string endDate)
        {
            // adminId must parse as an integer, and a text filter is off only when its value is
            // the empty string. updatedToDM "1" selects updatetodm > 0, and any other value
            // selects updatetodm = 0, so there is no both option. The lateral join takes the
            // coordinates of one ship-to with the same name, or 0 and 0 when none matches.
            // Example: with status "" and updatedToDM "0", every signed order not yet sent to DM
            // is returned, newest record first.
            DataTable dt = DbHelper.Query(DbHelper.POD,
                @"select o.shipmentid, o.sourceorder, w.warehousename, p.projectname, o.loading_no, o.driver_no as poduser,
                    o.driver_no, o.driver_name, o.shipment_status, o.shiptoname, o.shiptoaddress, o.attentionto, o.licensenum,
                    o.attentionto_phone, s.record_by, s.record_time, s.edittime, o.pod_file, s.latitude, s.longitude,
                    s.signlongitude, s.signlatitude, s.sign_time, s.sign_by, s.sign_file, s.signfile_time, o.create_time,
                    o.updatetodm, o.updatedmtime, o.loading_time, o.delhour, o.arrive_time,
                    coalesce(t.latitude, 0) as orderlatitude, coalesce(t.longitude, 0) as orderlongitude
                from orders o
                join signrecords s on s.shipmentid = o.shipmentid
                join warehouses w on w.warehouse = o.warehouse
                join projects p on p.project = o.project
                left join lateral (select latitude, longitude from shiptos where name = o.shiptoname limit 1) t on true
                where o.shipment_status <> 0
                  and w.id in (select warehouseid from user_warehouses where userid = @admin)
                  and p.id in (select projectid from user_projects where userid = @admin)
                  and (@orderno = '' or o.shipmentid = @orderno)
                  and (@warehouse = '' or o.warehouse = @warehouse)
                  and (@project = '' or o.project = @project)
                  and (@loadno = '' or o.loading_no = @loadno)
                  and (@poduser = '' or o.driver_no = @poduser)
                  and (@status = '' or o.shipment_status::text = @status)
                  and (case when @updated = '1' then o.updatetodm > 0 else o.updatetodm = 0 end)
                  and (@begin::timestamp is null or s.record_time >= @begin)
                  and (@end::timestamp is null or s.record_time < @end::timestamp + interval '1 day')
                order by s.record_time desc",
                "admin", int.Parse(adminId), "orderno", orderNo, "warehouse", warehouse, "project", project, "loadno", loadNo,
                "poduser", podUser, "status", status, "updated", updatedToDM, "begin", DbHelper.Date(beginDate), "end", DbHelper.Date(endDate));
            // 手机端上传的文件以站点根目录的相对路径保存，转为完整路径供图片页读取
            foreach (DataRow dr in dt.Rows)
                foreach (string col in new[] { "pod_file", "sign_file" })
                    if (dr[col].ToString() != "" && !Path.IsPathRooted(dr[col].ToString()))
                        dr[col] = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dr[col].ToString());
            return dt;
        }

        /// <summary>
        /// 退回签收：订单恢复未签收，删除签收记录和POD图片
        /// </summary>
        public void Reject(string shipmentId)
        {
            // Both statements run in one Execute call. The sign record is removed and the order is
            // reset to status 0 with pod_file emptied, which makes it unsigned again and lets
            // ChangeOrder and CancleOrderLoad act on it.
            DbHelper.Execute(DbHelper.POD,
                "delete from signrecords where shipmentid = @id; update orders set shipment_status = 0, pod_file = '', modify_time = now() where shipmentid = @id",
                "id", shipmentId);
        }

        /// <summary>
        /// 修改签收时间
        /// </summary>
        public void UpdateSignTime(string shipmentId, string newSignTime)
        {
            // newSignTime is parsed with DateTime.Parse under the current culture and throws on
            // text it cannot read. It replaces record_time, the column PostRecords filters and
            // sorts by, and edittime records the moment of the change.
            DbHelper.Execute(DbHelper.POD, "update signrecords set record_time = @t, edittime = now() where shipmentid = @id",
                "t", DateTime.Parse(newSignTime), "id", shipmentId);
        }

        /// <summary>
        /// 签收结果写回DM订单，POD订单标为手动更新；DM中没有该订单时返回错误信息
        /// </summary>
        public string UpdateSignInfoToDM(string orderId)
        {
            // The status, signer and time are read from POD first. An order without a sign record
            // returns a message before anything is written.
            DataTable dt = DbHelper.Query(DbHelper.POD,
                "select o.shipment_status, s.record_by, s.record_time from orders o join signrecords s on s.shipmentid = o.shipmentid where o.shipmentid = @id",
                "id", orderId);
            if (dt.Rows.Count < 1)
                return "订单" + orderId + "没有签收记录！";
            DataRow dr = dt.Rows[0];
            // The DM write comes before the POD flag, so updatetodm is set to 1 only when DM had a
            // row for the order. An empty return string means success.
            if (DbHelper.Execute(DbHelper.DM,
                "update orders set podstatus = @status, signby = @by, signtime = @time, podupdatetime = now() where shipmentid = @id",
                "status", dr["shipment_status"], "by", dr["record_by"], "time", dr["record_time"], "id", orderId) < 1)
                return "DM中不存在订单" + orderId + "！";
            DbHelper.Execute(DbHelper.POD, "update orders set updatetodm = 1, updatedmtime = now() where shipmentid = @id", "id", orderId);
            return "";
        }

        /// <summary>
        /// 订单的通话记录，SaveFileName 为 Resources/Voices 下的录音文件
        /// </summary>
        public DataTable getCallRecord(string shipmentId)
        {
            // Rows are ordered by calltime, oldest first; an unknown shipment id gives an empty
            // table.
            return DbHelper.Query(DbHelper.POD,
                "select id, shipmentid, callnumber, calltime, savefilename from callrecords where shipmentid = @id order by calltime",
                "id", shipmentId);
        }
    }
}
