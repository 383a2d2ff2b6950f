# Starts what the program and the tests need, when it is not running yet: MariaDB with the
# database and user of the shipped configs, an X display (Xvfb) when there is none, and the SQL
# Server stand-in.
# Sourced by start.sh and tests/run.
if ! mariadb-admin ping >/dev/null 2>&1; then
	(service mariadb start || (mysqld_safe >/dev/null 2>&1 &)) >/dev/null 2>&1
	for i in $(seq 30); do mariadb-admin ping >/dev/null 2>&1 && break; sleep 1; done
fi
mariadb -e "CREATE DATABASE IF NOT EXISTS backend;
	CREATE USER IF NOT EXISTS 'backend'@'localhost' IDENTIFIED BY 'backend';
	CREATE USER IF NOT EXISTS 'backend'@'127.0.0.1' IDENTIFIED BY 'backend';
	GRANT ALL ON *.* TO 'backend'@'localhost'; GRANT ALL ON *.* TO 'backend'@'127.0.0.1';"
if [ -z "${DISPLAY:-}" ]; then
	export DISPLAY=:99
	pgrep -f "Xvfb :99" >/dev/null || (Xvfb :99 -screen 0 1280x1024x24 >/dev/null 2>&1 &)
	sleep 1
fi
# The SQL Server stand-in (stubs/SqlServer) on 127.0.0.1:14330, handing the work on to MariaDB.
if ! (echo > /dev/tcp/127.0.0.1/14330) 2>/dev/null; then
	dotnet build stubs/SqlServer -nologo -v q -clp:ErrorsOnly >/dev/null
	(nohup dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll 14330 >/tmp/sqlserver-standin.log 2>&1 &)
	for i in $(seq 30); do (echo > /dev/tcp/127.0.0.1/14330) 2>/dev/null && break; sleep 1; done
fi
