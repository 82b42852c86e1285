#!/usr/bin/env bash
# Starts DorleDor on Linux with the stand-ins: the web API stand-in and the FTP server (when
# nothing answers on their ports), Mono with the DPAPI stand-in mapped in a copy of /etc/mono (MONO_CFG_DIR), the
# notepad.exe stand-in on PATH, the club's culture, and xvfb-run when there is no display.
# Arguments go to DorleDor.exe. Build first with: dotnet build DorleDor.slnx
set -euo pipefail
raiz="$(cd "$(dirname "$0")/.." && pwd)"
bin="${DORLEDOR_BIN:-$raiz/DorleDor/bin/Debug/net48}"
puerto="${DORLEDOR_PUERTO_API:-8099}"
if ! (exec 3<>/dev/tcp/127.0.0.1/"$puerto") 2>/dev/null; then
    python3 "$raiz/stubs/servidor/servidor_api.py" --port "$puerto" >"$bin/servidor_api.log" 2>&1 &
    for _ in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/"$puerto") 2>/dev/null && break; sleep 0.1; done
fi
# the FTP server of the whitelist files: Debian's pyftpdlib on loopback, serving stubs/ftp to the
# user and password that frmImportarLB_Arch sends (port 21: the form pings the host of ServidorLB)
if ! (exec 3<>/dev/tcp/127.0.0.1/21) 2>/dev/null; then
    /usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p 21 -d "$raiz/stubs/ftp" -u "<FTP_USER>" -P "<FTP_PASSWORD>" >"$bin/servidor_ftp.log" 2>&1 &
    for _ in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/21) 2>/dev/null && break; sleep 0.1; done
fi
cfg="$bin/mono-cfg"
if [ ! -f "$cfg/mono/4.5/machine.config" ]; then
    mkdir -p "$cfg" && cp -r /etc/mono "$cfg/"
    sed -i 's/type="System.Configuration.DpapiProtectedConfigurationProvider, [^"]*"/type="DorleDor.Stubs.ProveedorDPAPI, ProveedorDPAPI"/' "$cfg/mono/4.5/machine.config"
fi
export MONO_CFG_DIR="$cfg" PATH="$raiz/stubs:$PATH" LANG="${LANG_DORLEDOR:-es_AR.UTF-8}"
cd "$bin"
if [ -z "${DISPLAY:-}" ]; then
    exec xvfb-run -a mono DorleDor.exe "$@" </dev/null
fi
exec mono DorleDor.exe "$@" </dev/null
