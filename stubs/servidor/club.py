"""Stand-in for the club's database: a small in-memory store seeded from datos_club.json, and the
access decision that the club's stored procedure CP_SCA_RegistrarAcceso makes. The web API stand-in
(servidor_api.py) answers from it; a SQL Server stand-in can share it."""
import json
import os
import threading

MENSAJE_INVALIDA = "La Persona es inválida"


class Club:
    def __init__(self, ruta=os.path.join(os.path.dirname(__file__), "datos_club.json")):
        with open(ruta, encoding="utf-8") as f:
            d = json.load(f)
        self.accesos, self.controladores, self.lectores = d["accesos"], d["controladores"], d["lectores"]
        self.clientes, self.huellas, self.novedades = d["clientes"], d["huellas"], d["novedades"]
        self.es, self.log, self.visitas, self.patentes = [], [], [], []
        self.lock = threading.Lock()

    def cliente(self, id_cliente):
        return next((c for c in self.clientes if c["Id_Cliente"] == int(id_cliente)), None)

    def controlador(self, id_controlador):
        return next((c for c in self.controladores if c["Id_Controlador"] == int(id_controlador)), None)

    def acceso(self, id_acceso):
        return next(a for a in self.accesos if a["Id_Acceso"] == id_acceso)

    def id_controlador(self, nro_serie, ip_servidor):
        c = next((c for c in self.controladores if c["Nro_Serie"] == nro_serie and c["ServidorIP"] == ip_servidor), None)
        return c["Id_Controlador"] if c else 0

    def ape_nom(self, id_cliente):
        c = self.cliente(id_cliente)
        return c["Razon_Social"] if c else ""

    def registrar_acceso(self, id_controlador, tipo, tag, fecha, grabar):
        """Decides an entry ('E') or exit ('S') of credential tag; records the row when grabar."""
        with self.lock:
            ctl = self.controlador(id_controlador)
            cli = next((c for c in self.clientes if c["Credencial_Nro"] == tag), None)
            if cli is None:
                hab, msj = 0, MENSAJE_INVALIDA
            elif not cli["Activo"]:
                hab, msj = 0, "Socio inactivo"
            elif ctl["Id_Acceso"] not in cli["Accesos"]:
                hab, msj = 0, "Sin acceso aqui"
            elif ctl["Flag_AntiPassBack"] and self.ultimo_sentido(cli["Id_Cliente"], ctl["Id_Acceso"]) == tipo:
                hab, msj = 0, "Antipassback"
            else:
                hab, msj = 1, "BIENVENIDO"
            id_cliente = cli["Id_Cliente"] if cli else 0
            if grabar:
                self.es.append({"Id_ES": len(self.es) + 1, "Fecha": fecha.strftime("%d/%m/%Y"), "Hora": fecha.strftime("%H:%M:%S"),
                                "Tipo": tipo, "Id_Tarjeta": tag, "Id_Cliente": id_cliente,
                                "Razon_Social": cli["Razon_Social"] if cli else "", "Resultado": "OK" if hab else "RECHAZADO",
                                "Observacion": msj, "Id_Controlador": ctl["Id_Controlador"], "Controlador": ctl["Controlador"],
                                "Id_Acceso": ctl["Id_Acceso"], "Acceso": self.acceso(ctl["Id_Acceso"])["Acceso"]})
            return {"Flag_Habilitado": hab, "Mensaje": msj, "Info": cli["Razon_Social"] if cli else "", "Foto": "",
                    "Info_Adicional": "", "Id_Cliente": id_cliente, "Id_Cliente_Ref": 0, "Tiempo_Mensaje": 3}

    def ultimo_sentido(self, id_cliente, id_acceso):
        filas = [e for e in self.es if e["Id_Cliente"] == id_cliente and e["Id_Acceso"] == id_acceso and e["Resultado"] == "OK"]
        return filas[-1]["Tipo"] if filas else None

    def registrar_log(self, fecha, tipo, descripcion, id_acceso):
        with self.lock:
            self.log.append({"Id_Log": len(self.log) + 1, "Fecha": fecha, "Tipo": tipo, "Descripcion": descripcion, "Id_Acceso": int(id_acceso)})

    def ultimos(self, filas, cant, id_acceso):
        """The last cant rows, newest first, of one access (of all with access 0)."""
        filas = [f for f in filas if int(id_acceso) == 0 or f["Id_Acceso"] == int(id_acceso)]
        return list(reversed(filas))[:int(cant)]

    def lista_blanca(self, ids_accesos):
        return [{"Id_Acceso": a, "Razon_Social": c["Razon_Social"], "Credencial_Nro": int(c["Credencial_Nro"]),
                 "Id_Cliente": c["Id_Cliente"], "Mensaje": "Bienvenido " + c["Razon_Social"].split(" ")[-1]}
                for c in self.clientes for a in ids_accesos if c["Activo"] and a in c["Accesos"]]

    def descargar_novedades(self, ids_controladores):
        """Pending whitelist changes of the listed controllers; each is handed out once."""
        with self.lock:
            salida = [n for n in self.novedades if n["Id_Controlador"] in ids_controladores and not n.get("Entregada")]
            for n in salida:
                n["Entregada"] = True
            return [dict({k: v for k, v in n.items() if k != "Entregada"}, Razon_Social=self.ape_nom(n["Id_Cliente"])) for n in salida]

    def id_cliente_por_dato(self, dato):
        c = next((c for c in self.clientes if dato in (c["Credencial_Nro"], str(c["Doc_Nro"]))), None)
        return c["Id_Cliente"] if c else 0

    def registrar_visita(self, v):
        """A visitor is found by document or added as a new client; the visit is stored."""
        with self.lock:
            id_cliente = self.id_cliente_por_dato(v["pDoc_Nro"])
            if id_cliente == 0:
                id_cliente = max(c["Id_Cliente"] for c in self.clientes) + 1
                self.clientes.append({"Id_Cliente": id_cliente, "Razon_Social": (v["pApellido"] + " " + v["pNombre"]).upper(),
                                      "Doc_Nro": int(v["pDoc_Nro"]), "Credencial_Nro": v["pCredencial_Nro"], "Activo": 1,
                                      "Accesos": [], "Socio_Al_Dia": 0, "Datos_Adicionales": "Visita"})
            self.visitas.append(dict(v, Id_Cliente=id_cliente))
            return id_cliente, len(self.visitas)

    def registrar_patente(self, p):
        with self.lock:
            self.patentes.append(p)
            return int(p["pId_Cliente"]), len(self.patentes)
