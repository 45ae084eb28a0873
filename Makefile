# Builds the page (src/bin), the SQL Server stand-in (stubs/bin) and the tests (tests/bin) with
# Mono's mcs; `make run` serves the page, `make test` runs the tests against a served page.
MCS = mcs
URL = http://localhost:8080/VC_InvestigationEntry.aspx
DB = run/hospital.db

PAGE = src/bin/investigation.dll
STANDIN = stubs/bin/SqlServerStandIn.exe
TESTS = tests/bin/InvestigationTests.dll

.ONESHELL:
SHELL = /bin/bash
.PHONY: all run test clean

all: $(PAGE) $(STANDIN) $(TESTS)

$(PAGE): src/*.cs
	mkdir -p src/bin
	$(MCS) -target:library -out:$@ -r:System.Web.dll -r:System.Data.dll -r:System.Configuration.dll src/*.cs

$(STANDIN): stubs/*.cs
	mkdir -p stubs/bin
	$(MCS) -out:$@ -r:System.Data.dll -r:Mono.Data.Sqlite.dll stubs/*.cs

$(TESTS): tests/*.cs
	mkdir -p tests/bin
	$(MCS) -target:library -out:$@ -r:/usr/lib/cli/nunit.framework-2.6.3/nunit.framework.dll -r:System.Web.dll -r:Mono.Data.Sqlite.dll -r:System.Data.dll tests/*.cs

# Starts the SQL Server stand-in on $(DB), fastcgi-mono-server4 and nginx in the background and
# stops each of them by its PID when the recipe ends.
define start
	mkdir -p run
	pids=()
	trap 'kill $${pids[@]} 2>/dev/null; wait' EXIT
	trap exit INT TERM
	mono $(STANDIN) 14330 $(DB) schema.sql > run/standin.log 2>&1 & pids+=($$!)
	fastcgi-mono-server4 --applications=/:$(CURDIR)/src --socket=tcp:127.0.0.1:9001 > run/fastcgi.log 2>&1 & pids+=($$!)
	nginx -p $(CURDIR)/ -c nginx.conf -e run/nginx-error.log & pids+=($$!)
	for i in $$(seq 120); do curl -sf -o /dev/null $(URL) && break; sleep 1; done
endef

run: all
	@$(start)
	echo "Serving $(URL) (sign in through the stand-in); Ctrl-C stops it."
	wait

test: DB = run/test.db
test: all
	rm -f $(DB)
	$(start)
	PAGE_URL=$(URL) TEST_DB=$(CURDIR)/$(DB) nunit-console -nologo $(TESTS)

clean:
	rm -rf src/bin stubs/bin tests/bin run TestResult.xml
