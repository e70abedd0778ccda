-- Extensions the schemas use (case-insensitive text, as SQL Server compares it).
CREATE EXTENSION IF NOT EXISTS citext SCHEMA public;
