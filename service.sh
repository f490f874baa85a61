#!/bin/bash
# ./service.sh start: builds, starts PostgreSQL with the schema, fastcgi-mono-server4 and nginx on 127.0.0.1:8080.
# ./service.sh stop: stops them. ./service.sh test: starts, runs the tests, stops, and fails when a test fails.
set -e
cd "$(dirname "$0")"
start() {
    dotnet build tests/Tests.csproj
    service postgresql start
    runuser -u postgres -- psql -qc "CREATE ROLE promostandards LOGIN PASSWORD 'promostandards'" 2>/dev/null || true
    runuser -u postgres -- createdb -O promostandards promostandards 2>/dev/null || true
    PGPASSWORD=promostandards psql -q -h 127.0.0.1 -U promostandards -f src/OrderShipmentNotification/App_Data/schema.sql
    mkdir -p obj/nginx
    LANG=en_US.UTF-8 setsid fastcgi-mono-server4 /applications=/:"$PWD/src/OrderShipmentNotification" /socket=tcp:127.0.0.1:9000 >obj/fastcgi.log 2>&1 &
    echo $! >obj/fastcgi.pid
    nginx -p "$PWD" -c nginx.conf
    for i in $(seq 60); do curl -sf http://127.0.0.1:8080/OrderShipmentNotif.svc >/dev/null && return; sleep 2; done
    echo "the service did not answer; see obj/fastcgi.log" >&2
    return 1
}
stop() {
    nginx -p "$PWD" -c nginx.conf -s stop || true
    kill "$(cat obj/fastcgi.pid)" || true
    service postgresql stop
}
case "$1" in
    start) start ;;
    stop) stop ;;
    test)
        grep -q smtp.emailsrvr.com /etc/hosts || echo "127.0.0.1 smtp.emailsrvr.com" >>/etc/hosts
        start || { stop; exit 1; }
        rc=0
        mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe tests/bin/Debug/net48/Tests.dll || rc=$?
        stop
        exit $rc ;;
    *) echo "usage: $0 start|stop|test" >&2; exit 2 ;;
esac
