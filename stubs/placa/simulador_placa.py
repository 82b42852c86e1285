#!/usr/bin/env python3
"""Board simulator: stands in for an Intelektron controller board on the other side of
libitkcom.so (the stand-in library). It listens on ip:port, prints every line the program sends
(DISPLAY, RELE, ANSWER, ADD_USER, ...) and sends each line typed on its standard input to the
connected program, e.g.  READ|1|1001|E  (card 1001 on reader 1, entry),  INPUT|0|1  (turnstile
turned),  LINK|3  (link event with cause 3).  Closing it closes the link.

    python3 stubs/placa/simulador_placa.py 127.0.0.1 3001
"""
import socket
import sys
import threading

ip, puerto = sys.argv[1], int(sys.argv[2])
conexiones = []
srv = socket.socket(socket.AF_INET, socket.SOCK_STREAM)
srv.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
srv.bind((ip, puerto))
srv.listen()
print("placa escuchando en %s:%d" % (ip, puerto), flush=True)


def atender(con):
    with con, con.makefile("r", encoding="latin-1") as f:
        for linea in f:
            print(linea.rstrip("\n"), flush=True)
    conexiones.remove(con)


def aceptar():
    while True:
        con, _ = srv.accept()
        conexiones.append(con)
        threading.Thread(target=atender, args=(con,), daemon=True).start()


threading.Thread(target=aceptar, daemon=True).start()
for linea in sys.stdin:
    for con in list(conexiones):
        con.sendall(linea.encode("latin-1"))
