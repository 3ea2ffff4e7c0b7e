#!/bin/bash
# Stand-in for IIS: serves src/ with Mono's ASP.NET (fastcgi-mono-server4) behind nginx on 127.0.0.1:8080.
# Stop it: kill $(cat /tmp/pdfservice/*.pid)
set -e
dpkg -s mono-fastcgi-server4 nginx-light >/dev/null 2>&1 || { apt-get update; apt-get install -y mono-fastcgi-server4 nginx-light; }
src=$(cd "$(dirname "$0")/../src" && pwd)
run=/tmp/pdfservice
mkdir -p $run
cat > $run/nginx.conf <<CONF
pid $run/nginx.pid;
events {}
http { server {
  listen 127.0.0.1:8080;
  root $src;
  location / {
    include /etc/nginx/fastcgi_params;
    fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    fastcgi_param PATH_INFO "";
    fastcgi_pass 127.0.0.1:9000;
  }
} }
CONF
cd $src
nohup fastcgi-mono-server4 /applications=/:$src /socket=tcp:127.0.0.1:9000 > $run/mono.log 2>&1 &
echo $! > $run/mono.pid
nginx -c $run/nginx.conf
