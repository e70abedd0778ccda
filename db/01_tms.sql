-- TMS: the employees (human resources) and their PINs and log-in state.
CREATE SCHEMA tms;
SET search_path = tms, public;

CREATE TABLE Empleado (
    CveCia citext, Emp integer, Nombre citext, Depto citext, DeptoDesc citext, UserCode citext, Email citext,
    PRIMARY KEY (CveCia, Emp));

CREATE TABLE EmpLocks (
    CveCia citext, Emp integer, Pwd citext, BlkPwd citext, LogInPC citext, LogInDate timestamp,
    PRIMARY KEY (CveCia, Emp));

CREATE VIEW vw_TMS_Emp AS
    SELECT E.CveCia, E.Emp, E.Nombre, E.Depto, E.DeptoDesc, E.UserCode AS UserCodeTMS, E.Email AS EmailTMS,
           L.Pwd, L.BlkPwd, L.LogInPC, L.LogInDate
      FROM Empleado E LEFT JOIN EmpLocks L ON L.CveCia = E.CveCia AND L.Emp = E.Emp;
