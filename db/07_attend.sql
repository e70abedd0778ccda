-- ATTEND: the work shifts.
CREATE SCHEMA attend;
SET search_path = attend, public;

CREATE TABLE Workhour (ShiftID citext PRIMARY KEY, Description citext, StartTime citext, EndTime citext);
