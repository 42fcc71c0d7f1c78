-- Tables that ActionsDataSet's table adapters read (PostgreSQL; plainest form).
CREATE TABLE Actions (ID integer PRIMARY KEY, Name varchar(255));
CREATE TABLE ActionMeta (ID integer PRIMARY KEY, ActionID integer, ActionType integer, Name varchar(255), Value text);
CREATE TABLE ActionMetaData (ID integer PRIMARY KEY, ActionMetaID integer, Data text);
