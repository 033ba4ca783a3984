-- The cds database as src/cMainWnd.cs reads and writes it. Existing rows are kept.
-- played and wished are INT, not TINYINT(1)/BOOL: the connector reads those as Boolean ("True"),
-- and the code compares with "1".
CREATE DATABASE IF NOT EXISTS cds;
USE cds;

CREATE TABLE IF NOT EXISTS daten (
	interpret VARCHAR(255) NOT NULL DEFAULT '',
	titel VARCHAR(255) NOT NULL DEFAULT '',
	album VARCHAR(255) NOT NULL DEFAULT '',
	played INT NOT NULL DEFAULT 0,
	wished INT NOT NULL DEFAULT 0,
	timewished DATETIME NULL
);

CREATE TABLE IF NOT EXISTS playlist (
	titel VARCHAR(255) NOT NULL,
	timeplayed DATETIME NOT NULL
);
