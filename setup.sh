#!/usr/bin/env bash
# Installs what a new Debian machine lacks to build, test and serve the site.
set -e
apt-get update
DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete mono-fastcgi-server4 nginx-light sqlite3
