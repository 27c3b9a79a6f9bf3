-- Sample data standing in for what the drivers' phone app writes: driving records (VTDR) and
-- ship loads; with the vehicles they drive and more office accounts so the user list pages.
insert into vehicles (licensenum, warehouseid)
select p || lpad(n::text, 3, '0'), w.id from warehouses w
join (values ('WH01', '沪A', 15), ('WH02', '京A', 8), ('WH03', '粤A', 2)) v(wh, p, c) on v.wh = w.warehouse
cross join generate_series(1, 15) n where n <= v.c;

insert into users (userid, pwd, username, userstatus, usertype, userrole, createuser, expiredate)
select 'staff' || lpad(n::text, 2, '0'), 'staff', '文员' || n, '1', '0', 'CUS', 'system', '2099-12-31'
from generate_series(1, 15) n;

-- 26 ship loads, 2026-11-01 .. 2026-11-05, drivers 01-03, status 0 未签收 1 已签收 2 已拒收
insert into shiploads (loadno, driverno, drivername, licensenum, warehouse, loadtime, status)
select 'LD' || lpad(n::text, 4, '0'), d.userid, d.username, case d.userid when 'driver03' then '京A001' else '沪A00' || (n % 3 + 1) end,
    case d.userid when 'driver03' then 'WH02' else 'WH01' end,
    timestamp '2026-11-01 08:00' + (n % 5) * interval '1 day' + n * interval '10 minutes', (n / 2) % 3
from generate_series(1, 26) n join users d on d.userid = 'driver0' || (n % 3 + 1);

insert into vtdr (userid, licensenumber, mileagestart, mileageend, gasdate, gascost, gaslevel, roadcost, stopcost,
    maintaincost, repaircost, othercost, recordtime, warehouse) values
    ('driver01', '沪A001', 12000.0, 12180.5, '2026-11-01 10:20', 300.00, '40', 25.00, 10.00, 0, 0, 0, '2026-11-01 18:30', 'WH01'),
    ('driver01', '沪A001', 12180.5, 12302.0, null, 0, '', 15.00, 5.00, 0, 0, 8.00, '2026-11-02 18:10', 'WH01'),
    ('driver02', '沪A002', 8050.0, 8211.0, '2026-11-02 09:00', 260.00, '35', 30.00, 0, 200.00, 0, 0, '2026-11-02 19:00', 'WH01'),
    ('driver02', '沪A002', 8211.0, 8340.2, null, 0, '', 0, 12.00, 0, 150.00, 0, '2026-11-03 00:00', 'WH01'),
    ('driver03', '京A001', 30500.0, 30620.0, '2026-11-03 08:40', 410.50, '55', 40.00, 20.00, 0, 0, 0, '2026-11-03 23:59', 'WH02'),
    ('driver03', '京A001', 30620.0, 30701.5, null, 0, '', 10.00, 0, 0, 0, 0, '2026-11-04 17:45', 'WH02'),
    ('driver01', '沪A003', 4100.0, 4230.0, null, 0, '', 20.00, 6.00, 0, 0, 0, current_date + time '17:00', 'WH01'),
    ('driver02', '沪A002', 8340.2, 8420.0, null, 0, '', 0, 0, 0, 0, 0, current_date - 1 + time '18:00', 'WH01');
