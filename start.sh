#!/bin/bash
# 启动 AppCopy：在 $LAYOUT（默认 /tmp/appcopy）布置主程序的文件夹 App/ 与它的 Update/、windir/ 和
# 注册表（MONO_REGISTRY_PATH 指向 registry/，不动本机的），然后在 Update/ 里用 Mono 启动 AppCopy，
# 参数照传，例如 bash start.sh -crm -workmodeBoss -alice@secret。放在参数前的选项：
#   --missing dev|net|webview2  缺这个组件（.NET 为 4.0.30319），安装程序由本机的更新服务器提供；缺几个用逗号隔开
#   --no-installer              更新服务器上没有安装程序
#   --fail-copy                 Update/Data.dll 复制不过去（主文件夹里的 Data.dll 指向不存在的文件夹）
set -e
cd "$(dirname "$0")"
missing= installer=1 failcopy=
while true; do
	case "$1" in
		--missing) missing=$2; shift 2 ;;
		--no-installer) installer=; shift ;;
		--fail-copy) failcopy=1; shift ;;
		*) break ;;
	esac
done
: "${DISPLAY:?DISPLAY must name an X server, e.g. Xvfb :99 -screen 0 1024x768x24 & export DISPLAY=:99}"
for p in src/AppCopy.csproj stubs/AppStandIn/AppStandIn.csproj stubs/InstallerStandIn/InstallerStandIn.csproj; do
	dotnet build -nologo -v q "$p" >/dev/null
done
L=${LAYOUT:-/tmp/appcopy}
S=$L/server/http:
rm -rf "$L"
mkdir -p "$L/App/Update/runtimes" "$L/App/runtimes" "$L/windir" "$S/down.update-host.example" "$S/files.update-host.example/framwork" "$S/files.update-host.example/webview2"
cp src/bin/Debug/net48/* "$L/App/Update/"
cp stubs/AppStandIn/bin/Debug/net48/AppStandIn.exe "$L/App/AppClient.exe"
cp stubs/AppStandIn/bin/Debug/net48/AppStandIn.exe "$L/App/AppRepair.exe"
echo old > "$L/App/Client.dll"
echo new > "$L/App/Update/Client.dll"
: > "$L/App/Update/empty.txt"
echo old > "$L/App/runtimes/old.txt"
echo new > "$L/App/Update/runtimes/new.txt"
echo new > "$L/App/Update/runtimes.rar"
if [ -n "$failcopy" ]; then
	ln -s /nonexistent/folder/Data.dll "$L/App/Data.dll"
	echo new > "$L/App/Update/Data.dll"
fi
[[ $missing == *dev* ]] || mkdir -p "$L/windir/assembly/GAC_MSIL/DevExpress.Data.v17.2"
net=4.8.04084
[[ $missing == *net* ]] && net=4.0.30319
webview2='k.CreateSubKey(@"SOFTWARE\WOW6432Node\Microsoft\EdgeUpdate\Clients\{F3017226-FE2A-4295-8BDF-00C3A9A7E4C5}").SetValue("name", "Microsoft Edge WebView2 Runtime");'
[[ $missing == *webview2* ]] && webview2=
export MONO_REGISTRY_PATH=$L/registry
csharp -e "var k = Microsoft.Win32.Registry.LocalMachine; k.CreateSubKey(@\"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\").SetValue(\"Version\", \"$net\"); $webview2"
if [ -n "$installer" ]; then
	for f in down.update-host.example/DevSetup.msi files.update-host.example/framwork/dotNetFx452.exe files.update-host.example/webview2/WebView2.exe; do
		cp stubs/InstallerStandIn/bin/Debug/net48/InstallerStandIn.exe "$S/$f"
	done
fi
# 更新服务器：Mono 的 WebClient 经 http_proxy 把整个 URL 交给本机的 Python 服务器
port=${PORT:-8765}
python3 -m http.server "$port" --bind 127.0.0.1 --directory "$L/server" >"$L/server.log" 2>&1 &
server=$!
trap 'kill $server' EXIT
cd "$L/App/Update"
http_proxy=http://127.0.0.1:$port MONO_IOMAP=all windir=$L/windir mono AppCopy.exe "$@" || true
cat "$L/App/started.txt" 2>/dev/null || echo "AppCopy started no program"
