#!/usr/bin/env bash
# Runs the Framework example on the SQL Server stand-in, in the database backend_example.
cd "$(dirname "$0")/../.."
. ./services.sh
mariadb -e "CREATE DATABASE IF NOT EXISTS backend_example"
dotnet build examples/FrameworkExample -nologo -v q -clp:ErrorsOnly || exit 1
cd examples/FrameworkExample/bin/Debug/net48 && exec mono FrameworkExample.exe
