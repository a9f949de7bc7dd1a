#!/bin/bash
# EMall's commands (see README):
#   ./run.sh setup   install what is missing, start PostgreSQL, create the database when it is new
#   ./run.sh test    setup, build, reload the database, start the pieces, run the tests, stop them
#   ./run.sh start   setup, build, start the pieces; the site at http://127.0.0.1:8080/ until Ctrl-C
set -e
cd "$(dirname "$0")"
ROOT=$PWD
WORK=$ROOT/work
PIDS=()
export MONO_IOMAP=all

setup() {
	local missing=""
	for p in mono-complete mono-fastcgi-server4 nginx-light; do
		dpkg -s $p >/dev/null 2>&1 || missing="$missing $p"
	done
	if [ -n "$missing" ]; then
		apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
	fi
	service postgresql start >/dev/null
	wait_for "PostgreSQL" "runuser -u postgres -- psql -qtAc 'SELECT 1'"
	if ! runuser -u postgres -- psql -qtAc "SELECT 1 FROM pg_roles WHERE rolname = 'emall'" | grep -q 1; then
		runuser -u postgres -- psql -qc "CREATE ROLE emall LOGIN PASSWORD 'emall'"
	fi
	if ! runuser -u postgres -- psql -qtAc "SELECT 1 FROM pg_database WHERE datname = 'emall'" | grep -q 1; then
		load_database
	fi
}

load_database() {
	runuser -u postgres -- dropdb --if-exists --force emall
	runuser -u postgres -- createdb -O emall emall
	PGPASSWORD=emall psql -h 127.0.0.1 -U emall -d emall -q -v ON_ERROR_STOP=1 -f EMall/sql/EMall.sql
}

build() {
	dotnet build -v q -nologo EMall/EMall.csproj
	dotnet build -v q -nologo stubs/SqlServer/SqlServer.csproj
}

wait_for() {
	for i in $(seq 1 120); do
		if eval "$2" >/dev/null 2>&1; then return 0; fi
		sleep 1
	done
	echo "$1 did not answer" >&2
	return 1
}

start_pieces() {
	mkdir -p "$WORK"
	dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll >"$WORK/sqlserver.log" 2>&1 &
	PIDS+=($!)
	wait_for "SQL Server stand-in" "bash -c 'echo > /dev/tcp/127.0.0.1/1433'"
	fastcgi-mono-server4 /applications=/:"$ROOT/EMall/src/",/example/:"$ROOT/ElriRel.WebControls/example/" \
		/socket=tcp:127.0.0.1:9000 >"$WORK/fastcgi.log" 2>&1 &
	PIDS+=($!)
	nginx -p "$ROOT/" -c host/nginx.conf &
	PIDS+=($!)
	wait_for "The site" "curl -sf -m 60 -o /dev/null http://127.0.0.1:8080/Error.aspx"
}

stop_pieces() {
	for pid in "${PIDS[@]}"; do kill "$pid" 2>/dev/null || true; done
	wait 2>/dev/null || true
}

case "$1" in
	setup)
		setup
		;;
	test)
		setup
		build
		load_database
		trap stop_pieces EXIT
		start_pieces
		status=0
		dotnet test tests/EMall.Tests.csproj || status=$?
		exit $status
		;;
	start)
		setup
		build
		trap stop_pieces EXIT
		start_pieces
		echo "EMall at http://127.0.0.1:8080/ (the DisPage example at http://127.0.0.1:8080/example/); Ctrl-C stops it."
		wait
		;;
	*)
		echo "usage: $0 setup|test|start" >&2
		exit 2
		;;
esac
