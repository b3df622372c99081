MCS = mcs -r:System.Windows.Forms -r:bin/Host.exe

all:
	mkdir -p bin
	gcc -shared -fPIC -o bin/libstdmdlbltin.so stubs/stdmdlbltin.c -lm
	mcs -out:bin/Host.exe stubs/Host.cs
	$(MCS) -t:library -out:bin/CopyParallel.dll src/MyAddin.cs
	cp stubs/CopyParallel.dll.config bin/
	$(MCS) -out:bin/Tests.exe tests/Tests.cs

test: all
	xvfb-run -a mono bin/Tests.exe
