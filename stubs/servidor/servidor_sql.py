"""Stand-in for the club's SQL Server (MetodoComunicacion 0). It speaks just enough TDS on a
loopback port for the program's System.Data.SqlClient: PRELOGIN (encryption not supported),
LOGIN7, and exactly the program's statements, answered from the same store and access decision
as the web API stand-in (club.py):
  - the stored procedure CP_SCA_RegistrarAcceso (RPC by name);
  - SELECT dbo.CF_SCA_IdControlador(@pNroSerie, @pIPServidor) (sp_executesql);
  - SELECT dbo.CF_SCA_Cliente_ApeNom(<id>) (SQL batch);
  - the client list of Clientes.TraerTodo (sp_executesql with @pActivo).
Started by servidor_api.py (--puerto-sql), bound to 127.0.0.1 only."""
import datetime
import re
import socketserver
import struct
import threading

COLACION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])  # Latin1_General_CI_AS


def b_varchar(texto):
    return bytes([len(texto)]) + texto.encode("utf-16-le")


def token_envchange(tipo, nuevo, viejo):
    cuerpo = bytes([tipo]) + nuevo + viejo
    return b"\xE3" + struct.pack("<H", len(cuerpo)) + cuerpo


def token_done(token, estado, filas=0):
    return bytes([token]) + struct.pack("<HHQ", estado, 0xC1, filas)


def token_error(mensaje):
    cuerpo = struct.pack("<iBB", 50000, 1, 16) + struct.pack("<H", len(mensaje)) + mensaje.encode("utf-16-le") \
        + b_varchar("club") + b_varchar("") + struct.pack("<i", 1)
    return b"\xAA" + struct.pack("<H", len(cuerpo)) + cuerpo


def resultado(columnas, filas):
    """COLMETADATA and ROW tokens; each column is (name, 'int'|'bigint'|'str')."""
    salida = b"\x81" + struct.pack("<H", len(columnas))
    for nombre, tipo in columnas:
        salida += struct.pack("<IH", 0, 0x0001)
        salida += (b"\x26\x04" if tipo == "int" else b"\x26\x08" if tipo == "bigint" else b"\xE7" + struct.pack("<H", 8000) + COLACION)
        salida += b_varchar(nombre)
    for fila in filas:
        salida += b"\xD1"
        for (nombre, tipo), valor in zip(columnas, fila):
            if tipo == "str":
                datos = str(valor).encode("utf-16-le")
                salida += struct.pack("<H", len(datos)) + datos
            else:
                salida += b"\x04" + struct.pack("<i", int(valor)) if tipo == "int" else b"\x08" + struct.pack("<q", int(valor))
    return salida + token_done(0xFD, 0x10, len(filas))


class Lector:
    """Reads the values of an RPC request."""

    def __init__(self, datos):
        self.d, self.i = datos, 0

    def leer(self, n):
        self.i += n
        return self.d[self.i - n:self.i]

    def u8(self):
        return self.leer(1)[0]

    def u16(self):
        return struct.unpack("<H", self.leer(2))[0]

    def texto(self, n):
        return self.leer(n * 2).decode("utf-16-le")

    def valor(self):
        tipo = self.u8()
        if tipo in (0x26, 0x68, 0x6D):  # INTN, BITN, FLTN
            self.u8()
            n = self.u8()
            return int.from_bytes(self.leer(n), "little", signed=True) if n else None
        if tipo in (0xE7, 0xEF, 0xA7, 0xAF):  # NVARCHAR, NCHAR, VARCHAR, CHAR
            maximo = self.u16()
            self.leer(5)
            if maximo == 0xFFFF:  # PLP
                total = struct.unpack("<Q", self.leer(8))[0]
                datos = b""
                while total != 0xFFFFFFFFFFFFFFFF:
                    n = struct.unpack("<I", self.leer(4))[0]
                    if n == 0:
                        break
                    datos += self.leer(n)
            else:
                n = self.u16()
                datos = b"" if n == 0xFFFF else self.leer(n)
            return datos.decode("utf-16-le" if tipo in (0xE7, 0xEF) else "latin-1")
        if tipo == 0x6F:  # DATETIMN
            self.u8()
            n = self.u8()
            dias, tics = struct.unpack("<iI", self.leer(8)) if n == 8 else struct.unpack("<HH", self.leer(4))
            return datetime.datetime(1900, 1, 1) + datetime.timedelta(days=dias, seconds=tics / 300 if n == 8 else tics * 60)
        if tipo in (0x2A, 0x28):  # DATETIME2N, DATEN
            escala = self.u8() if tipo == 0x2A else 0
            n = self.u8()
            crudo = self.leer(n)
            dias = int.from_bytes(crudo[-3:], "little")
            tiempo = int.from_bytes(crudo[:-3], "little") / 10 ** escala if tipo == 0x2A else 0
            return datetime.datetime(1, 1, 1) + datetime.timedelta(days=dias, seconds=tiempo)
        raise ValueError("tipo TDS no soportado: 0x%02X" % tipo)


class Manejador(socketserver.BaseRequestHandler):
    club = None

    def recibir(self):
        tipo, mensaje = None, b""
        while True:
            cabecera = self.leer_exacto(8)
            if not cabecera:
                return None, None
            tipo, estado, largo = cabecera[0], cabecera[1], struct.unpack(">H", cabecera[2:4])[0]
            mensaje += self.leer_exacto(largo - 8)
            if estado & 0x01:
                return tipo, mensaje

    def leer_exacto(self, n):
        datos = b""
        while len(datos) < n:
            parte = self.request.recv(n - len(datos))
            if not parte:
                return b""
            datos += parte
        return datos

    def enviar(self, cuerpo, tipo=0x04):
        for i in range(0, max(len(cuerpo), 1), 4088):
            trozo = cuerpo[i:i + 4088]
            ultimo = i + 4088 >= len(cuerpo)
            self.request.sendall(struct.pack(">BBHHBB", tipo, 0x01 if ultimo else 0x00, len(trozo) + 8, 0, 1, 0) + trozo)

    def handle(self):
        while True:
            tipo, mensaje = self.recibir()
            if tipo is None:
                return
            if tipo == 0x12:  # PRELOGIN
                opciones = [(0, bytes([16, 0, 0, 0, 0, 0])), (1, b"\x02"), (2, b"\x00"), (3, b""), (4, b"\x00")]
                cabeza, datos, base = b"", b"", 5 * len(opciones) + 1
                for token, valor in opciones:
                    cabeza += struct.pack(">BHH", token, base + len(datos), len(valor))
                    datos += valor
                self.enviar(cabeza + b"\xFF" + datos)
            elif tipo == 0x10:  # LOGIN7
                ack = struct.pack("<B", 1) + bytes([0x74, 0x00, 0x00, 0x04]) + b_varchar("club") + bytes([16, 0, 0, 0])
                self.enviar(token_envchange(1, b_varchar("club"), b_varchar("master"))
                            + token_envchange(7, bytes([5]) + COLACION, b"\x00")
                            + token_envchange(4, b_varchar("4096"), b_varchar("4096"))
                            + b"\xAD" + struct.pack("<H", len(ack)) + ack + token_done(0xFD, 0))
            elif tipo == 0x01:  # SQL batch
                texto = mensaje[struct.unpack("<I", mensaje[:4])[0]:].decode("utf-16-le")
                self.enviar(self.ejecutar(texto, {}))
            elif tipo == 0x03:  # RPC
                self.enviar(self.rpc(mensaje))
            elif tipo == 0x0E:  # transaction manager request
                self.enviar(token_done(0xFD, 0))

    def rpc(self, mensaje):
        lector = Lector(mensaje)
        lector.i = struct.unpack("<I", mensaje[:4])[0]
        largo = lector.u16()
        nombre = "sp_executesql" if largo == 0xFFFF and lector.u16() == 10 else lector.texto(largo)
        lector.u16()
        parametros = []
        while lector.i < len(mensaje):
            clave = lector.texto(lector.u8())
            lector.u8()
            parametros.append((clave, lector.valor()))
        try:
            if nombre == "sp_executesql":
                salida = self.ejecutar(parametros[0][1], dict(parametros[2:]))
            elif nombre.endswith("CP_SCA_RegistrarAcceso"):
                p = dict(parametros)
                r = self.club.registrar_acceso(p["@pId_Controlador"], p["@pTipoAcceso"], p["@pTag"], p["@pFecha"], p["@pFlag_GrabaRegistro"] == 1)
                columnas = [("Flag_Habilitado", "int"), ("Mensaje", "str"), ("Info", "str"), ("Foto", "str"),
                            ("Id_Cliente", "int"), ("Id_Cliente_Ref", "int"), ("Tiempo_Mensaje", "int")]
                salida = resultado(columnas, [[r[c] for c, _ in columnas]])
            else:
                salida = token_error("Procedimiento inexistente: " + nombre) + token_done(0xFD, 0x02)
        except Exception as ex:  # the program sees it as a SqlException
            salida = token_error(str(ex)) + token_done(0xFD, 0x02)
        return salida + b"\x79" + struct.pack("<i", 0) + token_done(0xFE, 0)

    def ejecutar(self, texto, parametros):
        print("SQL", texto, parametros, flush=True)
        m = re.search(r"CF_SCA_Cliente_ApeNom\((-?\d+)\)", texto)
        if m:
            return resultado([("Ape_Nom", "str")], [[self.club.ape_nom(m.group(1))]])
        if "CF_SCA_IdControlador" in texto:
            return resultado([("Id_Controlador", "int")], [[self.club.id_controlador(parametros["@pNroSerie"], parametros["@pIPServidor"])]])
        if re.search(r"FROM Clientes WHERE Activo = @pActivo", texto):
            filas = [[c["Id_Cliente"], c["Razon_Social"], c["Doc_Nro"], c["Credencial_Nro"]]
                     for c in sorted(self.club.clientes, key=lambda c: c["Razon_Social"]) if c["Activo"] == parametros["@pActivo"]]
            return resultado([("Id_Cliente", "int"), ("Razon_Social", "str"), ("Doc_Nro", "bigint"), ("Credencial_Nro", "str")], filas)
        return token_error("Sentencia no soportada: " + texto) + token_done(0xFD, 0x02)


def servir(puerto, club):
    manejador = type("ManejadorClub", (Manejador,), {"club": club})
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    servidor = socketserver.ThreadingTCPServer(("127.0.0.1", puerto), manejador)
    servidor.daemon_threads = True
    threading.Thread(target=servidor.serve_forever, daemon=True).start()
