using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using CapaEntidades_PELLEREN;

namespace CapaLogica_PELLEREN
{
    public class ArchHuellas
    {
        /// <summary>
        /// Archivo de huellas: texto separado por ';', la primera linea es el encabezado y cada
        /// linea siguiente es Credencial_Nro;Nro de dedo;plantilla en hexadecimal. Solo devuelve
        /// las huellas de credenciales que estan en la lista blanca.
        /// </summary>
        public List<CapaEntidades_PELLEREN.ArchHuellas> TraerHuellasDesdeArchSoloEnListaBlanca(string pArchivo, List<CapaEntidades_PELLEREN.ListasBlancas> pListaBlanca)
        {
            LectorHuellas ObjLectorHuellas = new LectorHuellas();
            HashSet<uint> credenciales = new HashSet<uint>(pListaBlanca.Select(x => x.Credencial_Nro));
            List<CapaEntidades_PELLEREN.ArchHuellas> cRetorno = new List<CapaEntidades_PELLEREN.ArchHuellas>();
            string[] lineas = File.ReadAllLines(pArchivo);
            for (int i = 1; i < lineas.Length; i++)
            {
                if (lineas[i].Trim() == "")
                {
                    continue;
                }
                string[] campos = lineas[i].Split(';');
                uint credencial = Convert.ToUInt32(campos[0]);
                if (credenciales.Contains(credencial))
                {
                    CapaEntidades_PELLEREN.ArchHuellas huella = new CapaEntidades_PELLEREN.ArchHuellas();
                    huella.Credencial_nro_Intelektron = credencial;
                    huella.Nro = Convert.ToByte(campos[1]);
                    huella.Huella = ObjLectorHuellas.ConvertirHexStringAByteArray(campos[2].Trim());
                    cRetorno.Add(huella);
                }
            }
            return cRetorno;
        }

        /// <summary>
        /// Tabla para la grilla: credencial, nro de dedo y la plantilla en hexadecimal
        /// </summary>
        public DataTable ListaHuellasADataTable(List<CapaEntidades_PELLEREN.ArchHuellas> pListaHuellas)
        {
            DataTable dtRetorno = new DataTable();
            dtRetorno.Columns.Add("Credencial_Nro", typeof(uint));
            dtRetorno.Columns.Add("Nro", typeof(byte));
            dtRetorno.Columns.Add("Huella", typeof(string));
            foreach (CapaEntidades_PELLEREN.ArchHuellas huella in pListaHuellas)
            {
                dtRetorno.Rows.Add(huella.Credencial_nro_Intelektron, huella.Nro, BitConverter.ToString(huella.Huella).Replace("-", string.Empty));
            }
            return dtRetorno;
        }
    }
}
