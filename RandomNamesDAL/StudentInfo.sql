-- 班级、学生与成绩 (PostgreSQL)
create table classno (classname varchar(50), classid serial);
create table stuinfo (stuno varchar(50), stuname varchar(50), sex varchar(10), classid int);
create table stumarks (stuno varchar(50), optiona int, optionb int, optionc int, optiond int);
-- T-SQL joins strings with +
create operator + (leftarg = text, rightarg = text, function = textcat);
