using System;
using System.Collections.Generic;
using System.IO;
using CapaEntidades_PELLEREN;

namespace CapaLogica_PELLEREN
{
    public class ListasBlancas
    {
        /// <summary>
        /// Lista blanca del acceso configurado en NroAccesoListaBlanca
        /// </summary>
        public List<CapaEntidades_PELLEREN.ListasBlancas> TraerListasBlancasPOST(ConfiguracionesApp pObjConfigApp)
        {
            return TraerListasBlancasPOST(pObjConfigApp, pObjConfigApp.NroAccesoListaBlanca.ToString());
        }

        /// <summary>
        /// Lista blanca de los accesos indicados, separados por coma (ej: "3,7")
        /// </summary>
        public List<CapaEntidades_PELLEREN.ListasBlancas> TraerListasBlancasPOST(ConfiguracionesApp pObjConfigApp, string pListado_Id_Accesos)
        {
            return new CleverSCA().TraerListasBlancasPOST(pObjConfigApp, pListado_Id_Accesos);
        }

        /// <summary>
        /// Archivo de lista blanca en formato Intelektron: texto separado por ';', la primera linea
        /// es el encabezado y cada linea siguiente es un socio, con las columnas de la grilla:
        /// Id_Acceso;Razon_Social;Credencial_Nro;Id_Cliente;Mensaje
        /// </summary>
        public List<CapaEntidades_PELLEREN.ListasBlancas> TraerListaBlancaDesdeArch(string pArchivo)
        {
            List<CapaEntidades_PELLEREN.ListasBlancas> cRetorno = new List<CapaEntidades_PELLEREN.ListasBlancas>();
            string[] lineas = File.ReadAllLines(pArchivo);
            for (int i = 1; i < lineas.Length; i++)
            {
                if (lineas[i].Trim() == "")
                {
                    continue;
                }
                string[] campos = lineas[i].Split(';');
                CapaEntidades_PELLEREN.ListasBlancas fila = new CapaEntidades_PELLEREN.ListasBlancas();
                fila.Id_Acceso = Convert.ToInt32(campos[0]);
                fila.Razon_Social = campos[1].Trim();
                fila.Credencial_Nro = Convert.ToUInt32(campos[2]);
                fila.Id_Cliente = Convert.ToInt32(campos[3]);
                fila.Mensaje = campos[4].Trim();
                cRetorno.Add(fila);
            }
            return cRetorno;
        }
    }
}
