-- Stand-in for SQL Server: the Transact-SQL built-ins that PostgreSQL lacks, in schema public.
CREATE EXTENSION IF NOT EXISTS citext SCHEMA public;

CREATE OR REPLACE FUNCTION public.isnull(anycompatible, anycompatible) RETURNS anycompatible
    LANGUAGE sql IMMUTABLE AS 'SELECT COALESCE($1, $2)';
CREATE OR REPLACE FUNCTION public.getdate() RETURNS timestamp
    LANGUAGE sql STABLE AS 'SELECT localtimestamp(3)';
CREATE OR REPLACE FUNCTION public.getutcdate() RETURNS timestamp
    LANGUAGE sql STABLE AS $$SELECT (now() AT TIME ZONE 'utc')::timestamp(3)$$;
CREATE OR REPLACE FUNCTION public.space(integer) RETURNS text
    LANGUAGE sql IMMUTABLE AS $$SELECT repeat(' ', $1)$$;
CREATE OR REPLACE FUNCTION public.replicate(text, integer) RETURNS text
    LANGUAGE sql IMMUTABLE AS 'SELECT repeat($1, $2)';
CREATE OR REPLACE FUNCTION public.len(text) RETURNS integer
    LANGUAGE sql IMMUTABLE AS 'SELECT length(rtrim($1))';

-- '+' on text concatenates, as in Transact-SQL.
CREATE OR REPLACE FUNCTION public.tsql_concat(text, text) RETURNS text
    LANGUAGE sql IMMUTABLE AS 'SELECT $1 || $2';
DO $$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '+' AND oprleft = 'text'::regtype AND oprright = 'text'::regtype) THEN
        CREATE OPERATOR public.+ (LEFTARG = text, RIGHTARG = text, FUNCTION = public.tsql_concat);
    END IF;
END $$;

-- LIKE on a number compares its text, as in Transact-SQL.
CREATE OR REPLACE FUNCTION public.tsql_like(integer, text) RETURNS boolean
    LANGUAGE sql IMMUTABLE AS 'SELECT $1::text LIKE $2';
DO $$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '~~' AND oprleft = 'integer'::regtype AND oprright = 'text'::regtype) THEN
        CREATE OPERATOR public.~~ (LEFTARG = integer, RIGHTARG = text, FUNCTION = public.tsql_like);
    END IF;
END $$;
