-- The tables the jobs use, in the plainest SQL the SQL Server stand-in's engine (SQLite) runs.
-- Make a data file: sqlite3 ERS.mdf < db/ERS.sql
CREATE TABLE tblAddress (ID INTEGER PRIMARY KEY, ToWhom TEXT, HedOfOfficeOPost TEXT, HedOfOfficeOPostEng TEXT, OfficeName TEXT, OfficeNameEng TEXT, Address1 TEXT, Address1Eng TEXT, HQ TEXT, HQEng TEXT, PIN TEXT, email TEXT, Officer TEXT, OfficerEng TEXT, SortIndex TEXT, isActive TEXT);
CREATE TABLE tblSectionMaster (pk_section_id INTEGER PRIMARY KEY, section TEXT, section_m TEXT, section_category TEXT, section_incharge TEXT, file_folder TEXT, sort_index TEXT, isActive TEXT);
CREATE TABLE tblEmailSave (pk_email_id INTEGER PRIMARY KEY, short_name TEXT, email_address TEXT);
CREATE TABLE tblLoginDetails (username TEXT, Password TEXT);
