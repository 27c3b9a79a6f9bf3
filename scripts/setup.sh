# Sourced by start.sh and test.sh: installs what is missing, starts PostgreSQL, loads a fresh
# database (schema, then the stand-ins and sample data of stubs/*.sql in name order) and builds.
set -euo pipefail
ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
SITE=$ROOT/src/POD/Admin
POD_PORT=${POD_PORT:-8080}
POD_FCGI_PORT=${POD_FCGI_PORT:-9000}
POD_DB=${POD_DB:-pod}
RUN=/tmp/pod-run-$POD_PORT
export MONO_IOMAP=all

need=()
command -v fastcgi-mono-server4 >/dev/null || need+=(mono-fastcgi-server4)
command -v nginx >/dev/null || need+=(nginx-light)
[ -x /usr/lib/postgresql/15/bin/postgres ] || need+=(postgresql)
[ -e /usr/lib/mono/4.5/I18N.CJK.dll ] || need+=(libmono-i18n4.0-all)
command -v mcs >/dev/null || need+=(mono-devel)
if [ ${#need[@]} -gt 0 ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi

pg_ctlcluster 15 main status >/dev/null 2>&1 || pg_ctlcluster 15 main start
psql_pg() { su postgres -c "psql -v ON_ERROR_STOP=1 -q $*"; }
psql_pg "-tAc \"select 1 from pg_roles where rolname='pod'\"" | grep -q 1 \
    || psql_pg "-c \"create role pod login password 'pod'\""
psql_pg "-c \"drop database if exists $POD_DB with (force)\""
psql_pg "-c \"create database $POD_DB owner pod\""
export PGPASSWORD=pod
for f in "$SITE/App_Data/schema.sql" $(ls "$ROOT"/stubs/*.sql 2>/dev/null | sort); do
    psql -v ON_ERROR_STOP=1 -q -h 127.0.0.1 -U pod -d "$POD_DB" -f "$f" >/dev/null
done

mkdir -p "$SITE/Temp" "$SITE/PicFile" "$SITE/Resources/Voices" "$SITE/App_Data/Logs" "$RUN/tmp"
cp -rn "$ROOT"/stubs/files/. "$SITE"/ 2>/dev/null || true
dotnet build "$ROOT/POD.Admin.csproj" -nologo -v q

cat > "$RUN/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
    access_log $RUN/nginx-access.log;
    client_body_temp_path $RUN/tmp/body;
    fastcgi_temp_path $RUN/tmp/fastcgi;
    proxy_temp_path $RUN/tmp/proxy;
    uwsgi_temp_path $RUN/tmp/uwsgi;
    scgi_temp_path $RUN/tmp/scgi;
    client_max_body_size 20m;
    include /etc/nginx/mime.types;
    server {
        listen 127.0.0.1:$POD_PORT;
        root $SITE;
        # Mono's RedirectFromLoginPage goes to the root index.aspx, not to the forms defaultUrl
        location = / { return 302 /App/Admin/Logon.aspx; }
        location = /index.aspx { return 302 /App/Admin/Index.aspx; }
        location / {
            fastcgi_pass 127.0.0.1:$POD_FCGI_PORT;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF

# Starts the site (and the map service stand-in) in the background; stop_site ends them.
start_site() {
    PIDS=()
    fastcgi-mono-server4 /applications=/:"$SITE"/ /socket=tcp:127.0.0.1:$POD_FCGI_PORT >"$RUN/fastcgi.log" 2>&1 &
    PIDS+=($!)
    nginx -c "$RUN/nginx.conf" -p "$RUN" &
    PIDS+=($!)
    for s in $(ls "$ROOT"/stubs/*/start.sh 2>/dev/null); do
        bash "$s" >"$RUN/$(basename "$(dirname "$s")").log" 2>&1 &
        PIDS+=($!)
    done
    for i in $(seq 1 120); do
        curl -fs -o /dev/null "http://127.0.0.1:$POD_PORT/App/Admin/Logon.aspx" && return 0
        sleep 1
    done
    echo "the site did not answer on port $POD_PORT" >&2
    return 1
}

stop_site() {
    for p in "${PIDS[@]}"; do pkill -P "$p" 2>/dev/null || true; kill "$p" 2>/dev/null || true; done
    wait 2>/dev/null || true
}
