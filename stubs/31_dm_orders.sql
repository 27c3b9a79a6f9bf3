-- Sample data standing in for the orders of the warehouse system (DM), dated over the last days
-- (relative to the day the database is loaded): 80 orders over warehouses WH01..WH03 and
-- projects PJ01..PJ03, and a few named ones. The first 60, and DM261010..DM261012, were loaded
-- into POD before: their POD orders are here too, in every status, as the drivers' phones left them.
insert into dm.orders (shipmentid, warehouse, project, shiptoname, shiptoaddress1, shiptoattentionto, shiptophonenum,
    loadingtime, delhour, arrivetime, createtime)
select 'DM' || (260000 + i), 'WH0' || (1 + i % 3), 'PJ0' || (1 + (i / 3) % 3), '客户' || i,
    (array['上海市浦东新区张江路', '北京市朝阳区建国路', '广州市天河区天河路'])[1 + i % 3] || i || '号',
    '联系人' || i, '138' || lpad(i::text, 8, '0'),
    current_date - i % 4 + time '10:00', (array['1D', '12H', '2D6H'])[1 + i % 3],
    current_date - i % 4 + time '10:00' + (array[interval '1 day', interval '12 hours', interval '54 hours'])[1 + i % 3],
    current_date - i % 4 + time '08:00' + i * interval '1 minute'
from generate_series(1, 80) i;

insert into dm.orders (shipmentid, warehouse, project, shiptoname, shiptoaddress1, shiptoattentionto, shiptophonenum,
    loadingtime, delhour, arrivetime, createtime) values
    ('DM261001', 'WH01', 'PJ01', '徐汇家电城', '上海市徐汇区漕溪路101号', '赵先生', '13900001001', current_date + time '14:00', '1D', current_date + time '14:00' + interval '1 day', current_date + time '09:10'),
    ('DM261002', 'WH01', 'PJ01', '漕河泾商场', '上海市徐汇区漕宝路202号', '赵女士', '13900001002', current_date + time '14:00', '12H', current_date + time '14:00' + interval '12 hours', current_date + time '09:20'),
    ('DM261003', 'WH02', 'PJ02', '望京超市', '北京市朝阳区望京街3号', '钱先生', '13900001003', current_date + time '15:00', '1D', current_date + time '15:00' + interval '1 day', current_date + time '09:30'),
    ('DM261004', 'WH03', 'PJ01', '天河电器', '广州市天河区体育西路4号', '孙先生', '13900001004', current_date + time '15:00', '1D', current_date + time '15:00' + interval '1 day', current_date + time '09:40'),
    ('DM261005', 'WH01', 'PJ03', '浦东药房', '上海市浦东新区世纪大道5号', '李女士', '13900001005', current_date + time '15:00', '1D', current_date + time '15:00' + interval '1 day', current_date + time '09:50'),
    ('DM261006', 'WH01', 'PJ01', '闵行家电', '上海市闵行区莘庄路6号', '周先生', '13900001006', current_date - 6 + time '15:00', '1D', current_date - 5 + time '15:00', current_date - 6 + time '09:00'),
    ('DM261010', 'WH01', 'PJ01', '长宁家电', '上海市长宁区天山路10号', '吴先生', '13900001010', current_date - 1 + time '14:00', '1D', current_date + time '14:00', current_date - 1 + time '09:00'),
    ('DM261011', 'WH01', 'PJ01', '静安商厦', '上海市静安区南京西路11号', '郑女士', '13900001011', current_date - 1 + time '14:00', '1D', current_date + time '14:00', current_date - 1 + time '09:00'),
    ('DM261012', 'WH01', 'PJ01', '黄浦百货', '上海市黄浦区淮海路12号', '王先生', '13900001012', current_date - 1 + time '14:00', '1D', current_date + time '14:00', current_date - 1 + time '09:00');

insert into orders (shipmentid, sourceorder, warehouse, project, shiptoname, shiptoaddress, attentionto, attentionto_phone,
    driver_no, driver_name, shipment_status, loading_time, delhour, arrive_time, create_time, modify_time)
select d.shipmentid, d.shipmentid, d.warehouse, d.project, d.shiptoname, d.shiptoaddress1, d.shiptoattentionto, d.shiptophonenum,
    u.userid, u.username, case when d.shipmentid = 'DM261012' then 1 when d.shipmentid like 'DM2610%' then 0 else i % 5 end,
    d.loadingtime, d.delhour, d.arrivetime, d.createtime + interval '30 minutes', d.createtime + interval '5 hours'
from (select o.*, row_number() over (order by o.shipmentid)::int as i from dm.orders o
      where o.shipmentid <= 'DM260060' or o.shipmentid in ('DM261010', 'DM261011', 'DM261012')) d
join users u on u.userid = case d.warehouse when 'WH02' then 'driver03' when 'WH03' then 'driver02' else 'driver01' end;
