-- The data cloud's check database: the installer only runs SELECT * FROM [readme].
CREATE TABLE [readme] (Line TEXT);
INSERT INTO [readme] VALUES ('Garvidex data cloud connectivity check');
