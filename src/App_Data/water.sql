create table city (cityid integer primary key, cityname text not null);
create table emp_reg (reg_id integer primary key, reg_fname text, reg_lname text, reg_uname text, reg_age integer, reg_date text,
  reg_email text unique not null, reg_pass text not null, reg_cno integer, reg_add text, reg_pin integer, reg_cityid integer references city, reg_img text);
create table connection (con_id integer primary key, con_name text, con_add text, con_date text, con_pin integer);
create table complaint (cmp_id integer primary key, cmp_name text, cmp_detail text, cmp_date text, cmp_pin integer);

insert into city values (1, 'Pune'), (2, 'Nashik'), (3, 'Nagpur');
insert into emp_reg values
  (1, 'Ravi', 'Patil', 'ravip', 34, '2019-06-01', 'ravi@city.example', 'ravi123', 9876543210, '12 MG Road', 411001, 2, '~/images/default.png'),
  (2, 'Sita', 'Joshi', 'sitaj', 29, '2021-02-15', 'sita@city.example', 'sita123', 9823456789, '4 College Road', 422005, 3, '~/images/default.png'),
  (3, 'Amol', 'Deshmukh', 'amold', 41, '2015-09-20', 'amol@city.example', 'amol123', 9812345678, '7 Civil Lines', 440001, 1, '~/images/default.png');
insert into connection values
  (1, 'Anil Kale', '21 MG Road', '2026-11-02', 411001),
  (2, 'Meena Shah', '5 Camp Street', '2026-11-20', 411001);
insert into complaint values
  (1, 'Low pressure', 'Little water at 21 MG Road since Monday', '2026-11-05', 411001),
  (2, 'Pipe leak', 'Leaking main pipe near 9 Camp Street', '2026-12-01', 411001);
