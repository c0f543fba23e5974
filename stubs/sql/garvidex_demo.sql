-- The database of the customer in accounts.csv; its patch number is below the package's.
CREATE TABLE [Order] (OrderId INTEGER PRIMARY KEY, Reference TEXT, Total NUMERIC);
INSERT INTO [Order] (Reference, Total) VALUES ('SO-1001', 25.50);
CREATE TABLE AppSettings (SettingName TEXT, SettingCategory TEXT, SettingValue TEXT);
INSERT INTO AppSettings VALUES ('PATCH_NUMBER', 'SYSTEM', '40');
