#!/usr/bin/env python3
"""Stand-in for the club's web API (the program's ServidorPOST). One URL takes a form POST with
token, db, data (JSON text) and one endpoint key set to "1", and answers
{"data":...,"status":...,"message":...} with "data" first and no spaces, cut to the shape each caller
in CapaDatos_PELLEREN.CleverSCA parses. Answers from the store in club.py.

    python3 stubs/servidor/servidor_api.py [--port 8099] [--token TOKEN] [--puerto-sql 14330]
binds 127.0.0.1 only, and also starts the SQL Server stand-in (servidor_sql.py) on the same store.
"""
import argparse
import datetime
import json
import urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

import servidor_sql
from club import Club

CAMPOS_CONTROLADOR = ["Id_Controlador", "Controlador", "Nro_Serie", "Id_Acceso", "Tipo", "Estado", "Intelek_IP", "Intelek_NroNodo",
                      "Intelek_Puerto_Host", "Intelek_Timeout_Envio", "Intelek_Timeout_Recepcion", "Intelek_Timeout_EnvioKA",
                      "Intelek_Cant_ReintKA", "Intelek_Cred_Tipo", "Flag_AntiPassBack", "Tiempo_Antirebote"]


def limpiar(valor, prohibido):
    """The client cuts list replies at the first ']': such characters can't stand inside values."""
    if isinstance(valor, str):
        return valor.replace(prohibido, ")")
    if isinstance(valor, dict):
        return {k: limpiar(v, prohibido) for k, v in valor.items()}
    if isinstance(valor, list):
        return [limpiar(v, prohibido) for v in valor]
    return valor


def lista(filas):
    return limpiar(filas, "]")


def objeto(**campos):
    return campos


def fecha_iso(texto):
    return datetime.datetime.strptime(texto, "%Y-%m-%dT%H:%M:%S")


def endpoints(club):
    def registrar(d, grabar):
        return [club.registrar_acceso(d["pId_Controlador"], d["pTipoAcceso"], d["pTag"], fecha_iso(d["pFecha"]), grabar)]

    def log(d):
        club.registrar_log(d["pFecha"], d["pTipo"], d["pDescripcion"], d["pId_Acceso"])
        return [{"MensajeRespuesta": "OK"}]

    def visita(d):
        id_cliente, id_visita = club.registrar_visita(d)
        return [{"Id_Log": 0, "Id_Cliente": id_cliente, "Id_Cliente_Ref": 0, "Id_Visita_Cliente": id_visita, "Id_Visita_Control": id_visita,
                 "TimeStamp_Registro": datetime.datetime.now().strftime("%Y-%m-%dT%H:%M:%S"), "MensajeRespuesta": 0}]

    def patente(d):
        id_cliente, id_patente = club.registrar_patente(d)
        return [{"Id_Log": 0, "Id_Cliente": id_cliente, "Id_Cliente_Ref": int(d["pId_Cliente_Ref"]), "Id_Visita_Cliente": 0,
                 "Id_Visita_Control": id_patente, "TimeStamp_Registro": datetime.datetime.now().strftime("%Y-%m-%dT%H:%M:%S"),
                 "MensajeRespuesta": "OK"}]

    def ult_accesos(d):
        filas = [e for e in club.es if e["Id_Cliente"] == int(d["pId_Cliente"])][::-1]
        return [{"Fecha": e["Fecha"], "Hora": e["Hora"], "Resultado": e["Resultado"], "Motivo": e["Observacion"],
                 "Acceso": e["Acceso"], "Controlador": e["Controlador"]} for e in filas]

    def de_esta_pc(d, filas):
        mios = {c["Id_Controlador"] for c in club.controladores if c["ServidorIP"] == d["pIPServidor"]}
        return [f for f in filas if f["Id_Controlador"] in mios]

    def accesos(d):
        ctls = de_esta_pc(d, club.controladores)
        return [dict(a, Cant_Controladores=sum(1 for c in ctls if c["Id_Acceso"] == a["Id_Acceso"]), Cant_Controladores_Conectados=0)
                for a in club.accesos if any(c["Id_Acceso"] == a["Id_Acceso"] for c in ctls)]

    def controladores(d):
        return [dict({k: c[k] for k in CAMPOS_CONTROLADOR}, Acceso=club.acceso(c["Id_Acceso"])["Acceso"]) for c in de_esta_pc(d, club.controladores)]

    def datos_controlador(d):
        c = club.controlador(d["pId_Controlador"])
        return {"ent_comando": c["ent_comando"], "sal_comando": c["sal_comando"]}

    return {
        "CF_SCA_IdControlador": lambda d: objeto(id_controlador=club.id_controlador(d["pNroSerie"], d["pIPServidor"])),
        "sca_controlador": datos_controlador,
        "CP_SCA_RegistrarAcceso": lambda d: lista(registrar(d, True)),
        "CP_SCA_RegistrarAcceso_SinGrabado": lambda d: lista(registrar(d, False)),
        "CF_SCA_Cliente_ApeNom": lambda d: objeto(ApeNom=club.ape_nom(d["pId_cliente"])),
        "CP_SCA_RegistrarLog": log,
        "CF_SCA_IdentifIdCliente": lambda d: objeto(Id_Cliente=str(club.id_cliente_por_dato(d["pDato"]))),
        "CP_Clientes_Visitas": lambda d: lista(visita(d)),
        "CP_Clientes_Patente": lambda d: lista(patente(d)),
        "CF_SCA_DatosAdicionales": lambda d: objeto(datosAdicionales=(club.cliente(d["pId_cliente"]) or {}).get("Datos_Adicionales", "")),
        "CP_SCA_DescargarNovedades": lambda d: lista(club.descargar_novedades([int(x) for x in d["pListado_Id_Controladores"].split(",") if x.strip()])),
        "CP_SCA_Clientes_Huellas": lambda d: lista([{"Nro": h["Nro"], "Huella": h["Huella"]} for h in club.huellas if h["Id_Cliente"] == int(d["pId_Cliente"])]),
        "CP_SCA_Clientes_Ult_Accesos": lambda d: lista(ult_accesos(d)),
        "CP_CD_ES_Rpt_Global_Ult_Accesos": lambda d: lista(club.ultimos(club.es, d["pCantUltRegistros"], d["pId_Acceso"])),
        "CP_SCA_ConsultarLog": lambda d: lista([{k: l[k] for k in ("Id_Log", "Fecha", "Tipo", "Descripcion")} for l in club.ultimos(club.log, d["pCantUltRegistros"], d["pId_Acceso"])]),
        "CP_SCA_Accesos_Intelektron": lambda d: lista(accesos(d)),
        "CP_SCA_Controladores_Intelektron": lambda d: lista(controladores(d)),
        "CP_SCA_Controladores_Lectores": lambda d: lista(de_esta_pc(d, club.lectores)),
        "CP_SCA_Listas_Blancas": lambda d: lista(club.lista_blanca([int(x) for x in d["pListado_Id_Accesos"].split(",") if x.strip()])),
        "API_Welvilor_Validar_Socio": lambda d: objeto(habilitado=(club.cliente(d["pId_Cliente"]) or {}).get("Socio_Al_Dia", 0)),
    }


def servir(puerto, token, club=None):
    tabla = endpoints(club or Club())

    class Manejador(BaseHTTPRequestHandler):
        def do_POST(self):
            form = urllib.parse.parse_qs(self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("utf-8"))
            campos = {k: v[0] for k, v in form.items()}
            clave = next((k for k in campos if k in tabla and campos[k] == "1"), None)
            if campos.get("token") != token:
                status, data, mensaje = 401, [], "Token invalido"
            elif clave is None:
                status, data, mensaje = 404, [], "Endpoint inexistente"
            else:
                try:
                    status, data, mensaje = 200, tabla[clave](json.loads(campos.get("data", "{}"))), ""
                except Exception as ex:  # a bad request is answered, as the real server does
                    status, data, mensaje = 500, [], "Error: " + str(ex)
            print(clave, campos.get("data"), "->", status, flush=True)
            cuerpo = json.dumps({"data": data, "status": status, "message": mensaje}, ensure_ascii=False, separators=(",", ":")).encode("utf-8")
            self.send_response(200)
            self.send_header("Content-Type", "application/json; charset=utf-8")
            self.send_header("Content-Length", str(len(cuerpo)))
            self.end_headers()
            self.wfile.write(cuerpo)

        def log_message(self, *args):
            pass

    ThreadingHTTPServer(("127.0.0.1", puerto), Manejador).serve_forever()


if __name__ == "__main__":
    p = argparse.ArgumentParser()
    p.add_argument("--port", type=int, default=8099)
    p.add_argument("--token", default="TOKEN-DORLEDOR")
    p.add_argument("--puerto-sql", type=int, default=14330)
    a = p.parse_args()
    club = Club()
    servidor_sql.servir(a.puerto_sql, club)
    print("servidor_api en http://127.0.0.1:%d/, SQL en 127.0.0.1,%d" % (a.port, a.puerto_sql), flush=True)
    servir(a.port, a.token, club)
