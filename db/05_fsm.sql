-- FSM: the vendors an FSM user works for.
CREATE SCHEMA fsm;
SET search_path = fsm, public;

CREATE TABLE UserVendor (UserCode citext, VendorCode citext, PRIMARY KEY (UserCode, VendorCode));
