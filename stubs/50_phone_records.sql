-- Sample data standing for what the drivers' phone app writes on POD orders already loaded from
-- DM: sign records (signed 1, refused 2, partly signed 3, checked in 4) with signer, time, place
-- and the POD / check-in pictures under PicFile (paths relative to the site root, files in
-- stubs/files), call records with their voices in Resources/Voices; the ship-tos whose points
-- give the distance; and the DM counterparts of the orders (all but SR0104).
insert into shiptos (customer, company, name, address, attentionto, attentionto_phone, longitude, latitude) values
    ('SR-C01', 'SR', '徐汇门店', '上海市徐汇区漕溪北路1号', '赵经理', '13800000001', 121.4370, 31.1880),
    ('SR-C02', 'SR', '朝阳门店', '北京市朝阳区建国路1号', '钱经理', '13800000002', 116.4600, 39.9080);

-- SR0001..SR0009 为查询用的订单；SR0101..SR0105 各供一项操作使用
insert into orders (shipmentid, sourceorder, warehouse, project, shiptoname, shiptoaddress, attentionto, attentionto_phone,
    driver_no, driver_name, loading_no, licensenum, shipment_status, loading_time, delhour, arrive_time, pod_file, updatetodm, updatedmtime)
select v.id, 'SO-' || v.id, v.wh, v.pj, v.shipto, v.addr, '赵经理', '13800000001', v.drv, v.drvname, v.load, '沪A12345', v.st,
    now()::timestamp - interval '8 hours', '24', now()::timestamp + v.arrive, v.pod, v.upd,
    case when v.upd > 0 then now()::timestamp - interval '1 hour' end
from (values
    ('SR0001', 'WH01', 'PJ01', '徐汇门店', '上海市徐汇区漕溪北路1号', 'driver01', '张师傅', 'SRL01', 1, interval '-3 hours', 'PicFile/2026/12/1/SR0001_pod.jpg', 0),
    ('SR0002', 'WH01', 'PJ02', '徐汇门店', '上海市徐汇区漕溪北路1号', 'driver02', '李师傅', 'SRL01', 2, interval '1 hour', '', 0),
    ('SR0003', 'WH02', 'PJ01', '望京店', '北京市朝阳区望京街9号', 'driver03', '王师傅', 'SRL02', 3, interval '-5 hours', '', 0),
    ('SR0004', 'WH02', 'PJ02', '朝阳门店', '北京市朝阳区建国路1号', 'driver03', '王师傅', 'SRL02', 4, interval '-6 hours', '', 0),
    ('SR0005', 'WH01', 'PJ01', '徐汇门店', '上海市徐汇区漕溪北路1号', 'driver01', '张师傅', 'SRL03', 1, interval '-7 hours', 'PicFile/2026/12/1/SR0005_pod.jpg', 1),
    ('SR0006', 'WH02', 'PJ02', '朝阳门店', '北京市朝阳区建国路1号', 'driver03', '王师傅', 'SRL03', 2, interval '-7 hours', '', 2),
    ('SR0007', 'WH01', 'PJ01', '徐汇门店', '上海市徐汇区漕溪北路1号', 'driver02', '李师傅', 'SRL04', 1, interval '-10 days', '', 0),
    ('SR0008', 'WH03', 'PJ01', '天河店', '广州市天河区体育西路1号', 'driver01', '张师傅', 'SRL05', 1, interval '-3 hours', '', 0),
    ('SR0009', 'WH01', 'PJ01', '徐汇门店', '上海市徐汇区漕溪北路1号', 'driver01', '张师傅', 'SRL05', 0, interval '2 hours', '', 0),
    ('SR0101', 'WH01', 'PJ01', '徐汇门店', '上海市徐汇区漕溪北路1号', 'driver01', '张师傅', 'SRL09', 1, interval '-3 hours', 'PicFile/2026/12/1/SR0001_pod.jpg', 0),
    ('SR0102', 'WH01', 'PJ01', '徐汇门店', '上海市徐汇区漕溪北路1号', 'driver01', '张师傅', 'SRL09', 1, interval '-3 hours', '', 0),
    ('SR0103', 'WH01', 'PJ01', '徐汇门店', '上海市徐汇区漕溪北路1号', 'driver01', '张师傅', 'SRL09', 3, interval '-3 hours', '', 0),
    ('SR0104', 'WH01', 'PJ01', '徐汇门店', '上海市徐汇区漕溪北路1号', 'driver01', '张师傅', 'SRL09', 1, interval '-3 hours', '', 0),
    ('SR0105', 'WH01', 'PJ01', '徐汇门店', '上海市徐汇区漕溪北路1号', 'driver01', '张师傅', 'SRL09', 1, interval '-3 hours', 'PicFile/2026/12/1/SR0001_pod.jpg', 0)
) as v(id, wh, pj, shipto, addr, drv, drvname, load, st, arrive, pod, upd);

-- 签收记录：签收人、时间、位置（SR0002 手机未取得位置）；SR0004 签到带签到人与签到图片
insert into signrecords (shipmentid, record_by, record_time, latitude, longitude, sign_by, sign_time, sign_file, signfile_time, signlatitude, signlongitude)
select o.shipmentid, '收货人' || right(o.shipmentid, 3),
    now()::timestamp - case o.shipmentid when 'SR0007' then interval '10 days' else interval '2 hours' end,
    case when o.shipmentid = 'SR0002' then 0 else t.lat end, case when o.shipmentid = 'SR0002' then 0 else t.lng end,
    o.driver_name, now()::timestamp - interval '3 hours',
    case when o.shipment_status = 4 then 'PicFile/2026/12/1/SR0004_sign.png' else '' end,
    case when o.shipment_status = 4 then now()::timestamp - interval '3 hours' end, t.lat, t.lng
from orders o
join (values ('WH01', 31.1901, 121.4392), ('WH02', 39.9095, 116.4622), ('WH03', 23.1350, 113.3200)) as t(wh, lat, lng) on t.wh = o.warehouse
where o.shipmentid like 'SR%' and o.shipment_status <> 0;

insert into callrecords (shipmentid, callnumber, calltime, savefilename) values
    ('SR0001', '13800000001', now()::timestamp - interval '150 minutes', 'SR0001_1.wav'),
    ('SR0001', '13800000001', now()::timestamp - interval '130 minutes', 'SR0001_2.wav');

-- DM中的对应订单；已更新的两单带有签收结果
insert into dm.orders (shipmentid, warehouse, project, shiptoname, shiptoaddress1, shiptoattentionto, shiptophonenum,
    loadingtime, delhour, arrivetime, podstatus, signby, signtime, podupdatetime)
select o.shipmentid, o.warehouse, o.project, o.shiptoname, o.shiptoaddress, o.attentionto, o.attentionto_phone,
    o.loading_time, o.delhour, o.arrive_time,
    case when o.updatetodm > 0 then o.shipment_status end, case when o.updatetodm > 0 then s.record_by end,
    case when o.updatetodm > 0 then s.record_time end, o.updatedmtime
from orders o left join signrecords s on s.shipmentid = o.shipmentid
where o.shipmentid like 'SR%' and o.shipmentid <> 'SR0104';
