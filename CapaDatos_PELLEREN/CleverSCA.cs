using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CapaEntidades_PELLEREN;
using System.Diagnostics;

namespace CapaDatos_PELLEREN
{
    /// <summary>
    /// Data access for the access-control system. Every method has two forms: one runs against SQL
    /// Server through Conexion.strConexion, and the POST form calls the web API. The API form sends
    /// token, db, an endpoint flag set to "1", and a "data" JSON whose values are all strings. It
    /// expects a reply of the form {"data":...,"status":...,"message":...}.
    /// </summary>
    public partial class CleverSCA
    {
        /// <summary>
        /// Escapa un valor para incluirlo entre comillas dentro de un texto JSON
        /// </summary>
        private static string ValorJson(object pValor)
        {
            // JsonConvert.ToString returns the value escaped and enclosed in double quotes.
            // Example: a"b becomes "a\"b". A null input turns into an empty string through
            // Convert.ToString, so no exception is thrown.
            string texto = JsonConvert.ToString(Convert.ToString(pValor));
            // Removes the enclosing quotes so the caller can put the escaped text between its own
            // quotes. Every string that goes into a hand-built "data" JSON must pass through here,
            // or a quote or backslash in it would break the JSON.
            return texto.Substring(1, texto.Length - 2);
        }
        /// <summary>
        /// Ejecuta el SP que registra un acceso desde el clever sca, teniendo como ambito de ejecucion la BD
        /// </summary>
        public RespuestaCleverSCA RegistrarAcceso(AccesoCleverSCA pEntidadAccesoClever)
        {
            RespuestaCleverSCA oRetorno = new RespuestaCleverSCA();
            //Nombre del SP
            string nombreSP = "CP_SCA_RegistrarAcceso";
            SqlConnection cn = new SqlConnection(Conexion.strConexion);
            SqlCommand cmd = new SqlCommand(nombreSP, cn);
            //Atributo que se utiliza para indicar que se va a dar un SP
            cmd.CommandType = CommandType.StoredProcedure;
            //Parámetros del SP
            cmd.Parameters.AddWithValue("@pId_Controlador", pEntidadAccesoClever.Id_Controlador);
            cmd.Parameters.AddWithValue("@pTipoAcceso", pEntidadAccesoClever.TipoAcceso);
            cmd.Parameters.AddWithValue("@pFecha", pEntidadAccesoClever.Fecha);
            cmd.Parameters.AddWithValue("@pFechaEvento", pEntidadAccesoClever.FechaEvento);
            cmd.Parameters.AddWithValue("@pTag", pEntidadAccesoClever.Tag);
            cmd.Parameters.AddWithValue("@pDoc", pEntidadAccesoClever.Doc);
            cmd.Parameters.AddWithValue("@pHue", pEntidadAccesoClever.Hue);
            cmd.Parameters.AddWithValue("@pCba", pEntidadAccesoClever.Cba);
            cmd.Parameters.AddWithValue("@pDma", pEntidadAccesoClever.Dma);
            // 1 tells the SP to store the access record. RegistrarAcceso_SinGrabado sends 0 to the
            // same SP, so it only evaluates the access.
            cmd.Parameters.AddWithValue("@pFlag_GrabaRegistro", 1);

            try
            {
                cn.Open();
                SqlDataReader dr = cmd.ExecuteReader();

                // If several rows come back, each one overwrites the previous values and the last
                // row wins. If there are no rows, the response keeps its default values.
                while (dr.Read())
                {
                    // Goes through Convert.ToSByte, so a Flag_Habilitado outside -128..127 throws
                    // OverflowException. That is reported as a general exception.
                    oRetorno.Flag_Habilitado = Convert.ToSByte(dr["Flag_Habilitado"]);
                    oRetorno.Mensaje = dr["Mensaje"].ToString();
                    oRetorno.Info = dr["Info"].ToString();
                    oRetorno.Foto = dr["Foto"].ToString();
                    // A NULL in Id_Cliente, Id_Cliente_Ref or Tiempo_Mensaje makes Convert.ToInt32
                    // throw on DBNull. The SP must return a value in all three.
                    oRetorno.Id_Cliente =Convert.ToInt32(dr["Id_Cliente"]);
                    oRetorno.Id_Cliente_Ref = Convert.ToInt32(dr["Id_Cliente_Ref"]);
                    oRetorno.Tiempo_Mensaje = Convert.ToInt32(dr["Tiempo_Mensaje"]);
                }
            }
            catch (SqlException ex)
            {
                // Only the message text is carried over, with the layer, class and method in
                // front. Callers have to read it rather than catch a specific exception type.
                throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: RegistrarAcceso. Excepción Base de Datos. Detalle: " + ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: RegistrarAcceso. Excepción General. Detalle: " + ex.Message);
            }
            finally
            {
                // The connection is closed on both the success path and the failure path. The
                // reader closes when the connection closes.
                if (cn.State == ConnectionState.Open)
                {
                    cn.Close();
                }
            }

            return oRetorno;
        }

        /// <summary>
        /// Ejecuta el SP que registra un acceso desde el clever sca, teniendo como ambito de ejecucion la BD
        /// </summary>
        public RespuestaCleverSCA RegistrarAcceso_SinGrabado(AccesoCleverSCA pEntidadAccesoClever)
        {
            RespuestaCleverSCA oRetorno = new RespuestaCleverSCA();
            //Nombre del SP
            string nombreSP = "CP_SCA_RegistrarAcceso";
            SqlConnection cn = new SqlConnection(Conexion.strConexion);
            SqlCommand cmd = new SqlCommand(nombreSP, cn);
            //Atributo que se utiliza para indicar que se va a dar un SP
            cmd.CommandType = CommandType.StoredProcedure;
            //Parámetros del SP
            cmd.Parameters.AddWithValue("@pId_Controlador", pEntidadAccesoClever.Id_Controlador);
            cmd.Parameters.AddWithValue("@pTipoAcceso", pEntidadAccesoClever.TipoAcceso);
            cmd.Parameters.AddWithValue("@pFecha", pEntidadAccesoClever.Fecha);
            cmd.Parameters.AddWithValue("@pFechaEvento", pEntidadAccesoClever.FechaEvento);
            cmd.Parameters.AddWithValue("@pTag", pEntidadAccesoClever.Tag);
            cmd.Parameters.AddWithValue("@pDoc", pEntidadAccesoClever.Doc);
            cmd.Parameters.AddWithValue("@pHue", pEntidadAccesoClever.Hue);
            cmd.Parameters.AddWithValue("@pCba", pEntidadAccesoClever.Cba);
            cmd.Parameters.AddWithValue("@pDma", pEntidadAccesoClever.Dma);
            // 0 asks the SP to evaluate the access without storing it. Apart from this flag the
            // call is the same as RegistrarAcceso.
            cmd.Parameters.AddWithValue("@pFlag_GrabaRegistro", 0);

            try
            {
                cn.Open();
                SqlDataReader dr = cmd.ExecuteReader();

                while (dr.Read())
                {
                    oRetorno.Flag_Habilitado = Convert.ToSByte(dr["Flag_Habilitado"]);
                    oRetorno.Mensaje = dr["Mensaje"].ToString();
                    oRetorno.Info = dr["Info"].ToString();
                    oRetorno.Foto = dr["Foto"].ToString();
                    oRetorno.Id_Cliente = Convert.ToInt32(dr["Id_Cliente"]);
                    oRetorno.Id_Cliente_Ref = Convert.ToInt32(dr["Id_Cliente_Ref"]);
                    oRetorno.Tiempo_Mensaje = Convert.ToInt32(dr["Tiempo_Mensaje"]);
                }
            }
            catch (SqlException ex)
            {
                throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: RegistrarAcceso_SinGrabado. Excepción Base de Datos. Detalle: " + ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: RegistrarAcceso_SinGrabado. Excepción General. Detalle: " + ex.Message);
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                {
                    cn.Close();
                }
            }

            return oRetorno;
        }

        /// <summary>
        /// Ejecuta la FUNCION que registra obtiene el Id_Controlador, teniendo como ambito de ejecucion la BD
        /// </summary>
        public Controlador ObtenerNroControlador(string pNroSerie, string pIPServidor)
        {
            Controlador oRetorno = new Controlador();
            oRetorno.Nro_Serie = pNroSerie;
            // 0 is the default returned when the function yields no row.
            oRetorno.Id_Controlador = 0;

            // A scalar function call always returns exactly one row, so HasRows is true whenever
            // the query succeeds. A NULL result still makes Convert.ToInt32 throw.
            string sSQL = @"SELECT dbo.CF_SCA_IdControlador(@pNroSerie, @pIPServidor) AS Id_Controlador";

            SqlConnection cn = new SqlConnection(Conexion.strConexion);
            SqlCommand cmd = new SqlCommand(sSQL, cn);
            // A null serial or IP is sent as an empty string, never as DBNull. That keeps the
            // function's input non-null.
            cmd.Parameters.AddWithValue("@pNroSerie", pNroSerie ?? "");
            cmd.Parameters.AddWithValue("@pIPServidor", pIPServidor ?? "");

            try
            {
                cn.Open();
                SqlDataReader dr = cmd.ExecuteReader();


                // Read is called once with no check of its return value. HasRows only confirms
                // that the result has a row.
                dr.Read();
                if (dr.HasRows)
                {
                    oRetorno.Id_Controlador = Convert.ToInt32(dr["Id_Controlador"]);
                }
                
            }
            catch (SqlException ex)
            {
                throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: ObtenerNroControlador. Excepción Base de Datos. Detalle: " + ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: ObtenerNroControlador. Excepción General. Detalle: " + ex.Message);
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                {
                    cn.Close();
                }
            }

            return oRetorno;
        }

        /// <summary>
        /// Ejecuta la FUNCION que registra y retorna el Id_Controlador desde el web service
        /// </summary>
        public Controlador ObtenerNroControladorPOST(string pNroSerie, ConfiguracionesApp pObjConfigApp)
        {
            //Extraigo del objeto de configuraciones de la aplicacion los datos necesarios
            string pIPServidor = pObjConfigApp.ServidorIP;
            string pServidorPOST = pObjConfigApp.ServidorPOST;
            string pNombreBD = pObjConfigApp.BaseDatos;
            string pTokenAPI = pObjConfigApp.TokenAPI;

            Controlador oRetorno = new Controlador();
            oRetorno.Nro_Serie = pNroSerie;
            oRetorno.Id_Controlador = 0;

            WebClient client = new WebClient(); //Creamos un cliente 
            NameValueCollection parametros = new NameValueCollection(); //Creamos una collection que pasara los datos por medio del metodo POST
            Byte[] responseData = new byte[5000]; //creamos un arreglo de bytes que recibira la respueta del servidor            
            String responseString;
            String responseString2;

            // The token and db name come from the configuration object on every call; nothing is
            // cached in this class.
            parametros["token"] = pTokenAPI;//Este parametro se utiliza para seguridad. Para pode usar el recurso, el mismo es enviado por referencia web.config. Nunca en duro
            // The API chooses the routine by the name of this key, so it must match the SQL
            // function name exactly. The value "1" only marks the key as present.
            parametros["CF_SCA_IdControlador"] = "1";//Identificador del endpoint
            parametros["db"] = pNombreBD;//variable que envio por parámetro la base de datos            
            // The serial number and IP are escaped before being embedded. A null serial is sent as
            // an empty string.
            parametros["data"] = @"{""pNroSerie"":""" + ValorJson(pNroSerie) + @""",""pIPServidor"":""" + ValorJson(pIPServidor) + @"""}";

            try
            {
                responseData = client.UploadValues(pServidorPOST, "POST", parametros); //utilizamos el metodo UploadValues (URL1,METODOSABC,NAMEVALUECOLLECTION)
                responseString = Encoding.UTF8.GetString(responseData); //Guarda el array de bytes en un string utilizando el metodo GetString de la codificacion
                responseString = responseString.Trim();
                // Wraps the single response object in [ ] so it can be read into the one-element
                // anonymous array. The foreach below then runs exactly once, and any status other
                // than 200 throws with the server message.
                responseString = "[" + responseString + "]";
                var arregloRta = new[] {
                                            new
                                            {
                                                status = 0,
                                                message = ""
                                            }
                                        };
                // Only status and message are read here. Other keys in the response are ignored by
                // Json.NET, so the full body can be given to it unchanged.
                var detecto = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString, arregloRta);

                foreach (var respuesta in detecto)
                {
                    if (respuesta.status == 200)
                    {
                        //Comienzo el tratamiento del dato devuelto en la RTA. TIENE QUE SER EXACTO AL RETORNO QUE TIRA EL POST
                        responseString2 = Encoding.UTF8.GetString(responseData);
                        responseString2 = responseString2.Trim();
                        // Keeps only the text before the first comma, so "data" must come first in
                        // the response and its object must hold a single field with no comma in
                        // it; a second field would be cut off and the deserialization would fail.
                        responseString2 = responseString2.Split(',')[0];
                        // Drops the first 8 characters of the response, which must be exactly
                        // {"data": so the object inside "data" is left. Example:
                        // {"data":{"id_controlador":5},"status":200} is cut at the first comma to
                        // {"data":{"id_controlador":5}, then becomes {"id_controlador":5}, and is
                        // wrapped as [{"id_controlador":5}].
                        responseString2 = responseString2.Remove(0, 8);

                        responseString2 = "[" + responseString2 + "]";

                        var ids_controlador = new[] {
                                                        new
                                                        {
                                                            id_controlador = 0,
                                                        }
                                                    };
                        var detecto2 = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString2, ids_controlador);

                        foreach (var respuesta2 in detecto2)
                        {
                            // When there is more than one element the last one wins. An id that is
                            // absent leaves the default 0, so 0 means "not found" to the caller.
                            oRetorno.Id_Controlador = respuesta2.id_controlador;
                        }

                    }
                    else
                    {
                        throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: ObtenerNroControladorPOST. Excepción Rta POST. Detalle: Status: " + respuesta.status + " - Mensaje: " + respuesta.message);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: ObtenerNroControladorPOST. Excepción General. Detalle: " + ex.Message);
            }

            return oRetorno;
        }

        /// <summary>
        /// Ejecuta la FUNCION que retorna los datos de un controladoridentificado desde el web service
        /// </summary>
        public Controlador ObtenerDatosControladorPOST(int pId_Controlador, ConfiguracionesApp pObjConfigApp)
        {
            //Extraigo del objeto de configuraciones de la aplicacion los datos necesarios
            string pIPServidor = pObjConfigApp.ServidorIP;
            string pServidorPOST = pObjConfigApp.ServidorPOST;
            string pNombreBD = pObjConfigApp.BaseDatos;
            string pTokenAPI = pObjConfigApp.TokenAPI;

            Controlador oRetorno = new Controlador();
            oRetorno.Id_Controlador = pId_Controlador;
            // Empty defaults are set so the fields are never null before the call.
            oRetorno.Ent_Comando = "";
            oRetorno.Sal_Comando = "";

            WebClient client = new WebClient(); //Creamos un cliente 
            NameValueCollection parametros = new NameValueCollection(); //Creamos una collection que pasara los datos por medio del metodo POST
            Byte[] responseData = new byte[5000]; //creamos un arreglo de bytes que recibira la respueta del servidor            
            String responseString;

            parametros["token"] = pTokenAPI;//Este parametro se utiliza para seguridad. Para pode usar el recurso, el mismo es enviado por referencia web.config. Nunca en duro
            parametros["sca_controlador"] = "1";//Identificador del endpoint
            parametros["db"] = pNombreBD;//variable que envio por parámetro la base de datos            
            // pId_Controlador is an int, so its decimal text needs no escaping. It is still sent
            // quoted, like every other value.
            parametros["data"] = @"{""pId_Controlador"":""" + pId_Controlador + @""",""pIPServidor"":""" + ValorJson(pIPServidor) + @"""}";

            try
            {
                responseData = client.UploadValues(pServidorPOST, "POST", parametros); //utilizamos el metodo UploadValues (URL1,METODOSABC,NAMEVALUECOLLECTION)
                // This endpoint's reply is deserialized directly as one object with a nested data
                // object. It is not wrapped in [ ] or cut, unlike the other POST calls.
                responseString = Encoding.UTF8.GetString(responseData).Trim(); //Guarda el array de bytes en un string utilizando el metodo GetString de la codificacion

                var _objeto = new
                {
                    data = new
                    {
                        ent_comando = "",
                        sal_comando = ""
                    },
                    status = 0,
                    message = ""
                };

                var detecto = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString, _objeto);
                // Ent_Comando and Sal_Comando are only replaced on status 200. Otherwise an
                // exception is thrown, so the empty defaults never reach the caller after a
                // failure.
                if (detecto != null && detecto.status == 200)
                {
                    // Either command can be null if the server leaves it out of data.
                    oRetorno.Ent_Comando = detecto.data.ent_comando;
                    oRetorno.Sal_Comando = detecto.data.sal_comando;
                }
                else
                {
                    throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: ObtenerDatosControladorPOST. Excepción Rta POST. Detalle: Status: " + detecto.status + " - Mensaje: " + detecto.message);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: ObtenerDatosControladorPOST. Excepción General. Detalle: " + ex.Message);
            }

            return oRetorno;
        }

        /// <summary>
        /// Ejecuta la FUNCION que registra obtiene el Id_Controlador, teniendo como ambito de ejecucion la BD
        /// </summary>
        public int ObtenerNroControlador2(string pNroSerie, string pIPServidor)
        {
            // Same as ObtenerNroControlador, but only the id is returned; 0 means no row.
            int iRetorno = 0;

            string sSQL = @"SELECT dbo.CF_SCA_IdControlador(@pNroSerie, @pIPServidor) AS Id_Controlador";

            SqlConnection cn = new SqlConnection(Conexion.strConexion);
            SqlCommand cmd = new SqlCommand(sSQL, cn);
            cmd.Parameters.AddWithValue("@pNroSerie", pNroSerie ?? "");
            cmd.Parameters.AddWithValue("@pIPServidor", pIPServidor ?? "");

            try
            {
                cn.Open();
                SqlDataReader dr = cmd.ExecuteReader();

                dr.Read();
                if (dr.HasRows)
                {
                    iRetorno = Convert.ToInt32(dr["Id_Controlador"]);
                }

            }
            catch (SqlException ex)
            {
                // The text uses the method name ObtenerNroControlador, so errors from both
                // variants look the same in the log.
                throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: ObtenerNroControlador. Excepción Base de Datos. Detalle: " + ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: ObtenerNroControlador. Excepción General. Detalle: " + ex.Message);
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                {
                    cn.Close();
                }
            }

            return iRetorno;
        }

        /// <summary>
        /// Ejecuta la FUNCION que registra y retorna el Id_Controlador desde el web service
        /// </summary>
        public int ObtenerNroControladorPOST2(string pNroSerie, ConfiguracionesApp pObjConfigApp)
        {
            //Extraigo del objeto de configuraciones de la aplicacion los datos necesarios
            string pIPServidor = pObjConfigApp.ServidorIP;
            string pServidorPOST = pObjConfigApp.ServidorPOST;
            string pNombreBD = pObjConfigApp.BaseDatos;
            string pTokenAPI = pObjConfigApp.TokenAPI;

            int iRetorno = 0;
            WebClient client = new WebClient(); //Creamos un cliente 
            NameValueCollection parametros = new NameValueCollection(); //Creamos una collection que pasara los datos por medio del metodo POST
            Byte[] responseData = new byte[5000]; //creamos un arreglo de bytes que recibira la respueta del servidor
            String responseString;
            String responseString2;

            parametros["token"] = pTokenAPI;//Este parametro se utiliza para seguridad. Para pode usar el recurso, el mismo es enviado por referencia web.config. Nunca en duro
            parametros["CF_SCA_IdControlador"] = "1";//Identificador del endpoint
            parametros["db"] = pNombreBD;//variable que envio por parámetro la base de datos            
            // Same request and parsing as ObtenerNroControladorPOST; only the return type differs.
            parametros["data"] = @"{""pNroSerie"":""" + ValorJson(pNroSerie) + @""",""pIPServidor"":""" + ValorJson(pIPServidor) + @"""}";

            try
            {
                responseData = client.UploadValues(pServidorPOST, "POST", parametros); //utilizamos el metodo UploadValues (URL1,METODOSABC,NAMEVALUECOLLECTION)
                responseString = Encoding.UTF8.GetString(responseData); //Guarda el array de bytes en un string utilizando el metodo GetString de la codificacion
                responseString = responseString.Trim();
                responseString = "[" + responseString + "]";
                var arregloRta = new[] {
                                            new
                                            {
                                                status = 0,
                                                message = ""
                                            }
                                        };
                var detecto = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString, arregloRta);

                foreach (var respuesta in detecto)
                {
                    if (respuesta.status == 200)
                    {
                        //Comienzo el tratamiento del dato devuelto en la RTA. TIENE QUE SER EXACTO AL RETORNO QUE TIRA EL POST
                        responseString2 = Encoding.UTF8.GetString(responseData);
                        responseString2 = responseString2.Trim();
                        responseString2 = responseString2.Split(',')[0];
                        // Same 8-character {"data": strip and first-comma cut as
                        // ObtenerNroControladorPOST, with the same need for a single-field data
                        // object.
                        responseString2 = responseString2.Remove(0, 8);

                        responseString2 = "[" + responseString2 + "]";

                        var ids_controlador = new[] {
                                                        new
                                                        {
                                                            id_controlador = 0,
                                                        }
                                                    };
                        var detecto2 = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString2, ids_controlador);

                        foreach (var respuesta2 in detecto2)
                        {
                            iRetorno = respuesta2.id_controlador;
                        }

                    }
                    else
                    {
                        // The message names ObtenerNroControladorPOST, the same as the other
                        // variant.
                        throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: ObtenerNroControladorPOST. Excepción Rta POST. Detalle: Status: " + respuesta.status + " - Mensaje: " + respuesta.message);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: ObtenerNroControladorPOST. Excepción General. Detalle: " + ex.Message);
            }

            return iRetorno;
        }

        /// <summary>
        /// Ejecuta el SP que registra un acceso desde el clever sca, teniendo como ambito de ejecucion el web service
        /// </summary>
        public RespuestaCleverSCA RegistrarAccesoPOST(AccesoCleverSCA pEntidadAccesoClever, ConfiguracionesApp pObjConfigApp)
        {
            //Extraigo del objeto de configuraciones de la aplicacion los datos necesarios
            string pServidorPOST = pObjConfigApp.ServidorPOST;
            string pNombreBD = pObjConfigApp.BaseDatos;
            string pTokenAPI = pObjConfigApp.TokenAPI;

            RespuestaCleverSCA oRetorno = new RespuestaCleverSCA();
            WebClient client = new WebClient(); //Creamos un cliente 
            NameValueCollection parametros = new NameValueCollection(); //Creamos una collection que pasara los datos por medio del metodo POST
            Byte[] responseData = new byte[5000]; //creamos un arreglo de bytes que recibira la respueta del servidor
            String responseString;
            String responseString2;


            parametros["token"] = pTokenAPI;//Este parametro se utiliza para seguridad. Para pode usar el recurso, el mismo es enviado por referencia web.config. Nunca en duro
            parametros["CP_SCA_RegistrarAcceso"] = "1";//Identificador del endpoint
            parametros["db"] = pNombreBD;//variable que envio por parámetro la base de datos            

            // Dates are sent as local time with no offset; the T in the format is copied
            // literally. Example: 2 March 2024 at 14:05:09 becomes 2024-03-02T14:05:09. TipoAcceso
            // and Doc go through ToString before escaping, so they reach the API as text.
            parametros["data"] = @"{""pId_Controlador"":""" + pEntidadAccesoClever.Id_Controlador.ToString() + @""",""pTipoAcceso"":""" + ValorJson(pEntidadAccesoClever.TipoAcceso.ToString()) + @""",""pFecha"":""" + pEntidadAccesoClever.Fecha.ToString("yyyy-MM-ddTHH:mm:ss") + @""",""pFechaEvento"":""" + pEntidadAccesoClever.FechaEvento.ToString("yyyy-MM-ddTHH:mm:ss") + @""",""pTag"":""" + ValorJson(pEntidadAccesoClever.Tag) + @""",""pDoc"":""" + ValorJson(pEntidadAccesoClever.Doc.ToString()) + @""",""pHue"":""" + ValorJson(pEntidadAccesoClever.Hue) + @""",""pCba"":""" + ValorJson(pEntidadAccesoClever.Cba) + @""",""pDma"":""" + ValorJson(pEntidadAccesoClever.Dma) + @""",""pFlag_Permite_Paso"":""" + ValorJson(pEntidadAccesoClever.Flag_Permite_Paso) + @"""}";

            try
            {
                responseData = client.UploadValues(pServidorPOST, "POST", parametros); //utilizamos el metodo UploadValues (URL1,METODOSABC,NAMEVALUECOLLECTION)
                responseString = Encoding.UTF8.GetString(responseData); //Guarda el array de bytes en un string utilizando el metodo GetString de la codificacion
                responseString = responseString.Trim();
                responseString = "[" + responseString + "]";
                var arregloRta = new[] {
                                            new
                                            {
                                                status = 0,
                                                message = ""
                                            }
                                        };
                var detecto = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString, arregloRta);

                foreach (var respuesta in detecto)
                {
                    if (respuesta.status == 200)
                    {
                        //Comienzo el tratamiento del dato devuelto en la RTA. TIENE QUE SER EXACTO AL RETORNO QUE TIRA EL POST
                        responseString2 = Encoding.UTF8.GetString(responseData);
                        responseString2 = responseString2.Trim();
                        // Drops the leading {"data": (8 characters) so the text starts at the
                        // array. Example: {"data":[{"Flag_Habilitado":1,...}],"status":200}
                        // becomes [{"Flag_Habilitado":1,...}],"status":200, is cut at the first
                        // ']' and has the ']' put back.
                        responseString2 = responseString2.Remove(0, 8);
                        // Cuts at the first ']' anywhere in the text, so no value inside the data
                        // array may contain a ']' character, or the array is cut short and the
                        // deserialization fails.
                        responseString2 = responseString2.Split(']')[0];
                        responseString2 = responseString2 + "]";

                        var detecto2 = new[] {
                                                    new
                                                    {
                                                        Flag_Habilitado = 0,
                                                        Mensaje = "",
                                                        Info = "",
                                                        Foto = "",
                                                        Info_Adicional = "",
                                                        Id_Cliente = 0,
                                                        Id_Cliente_Ref = 0,
                                                        Tiempo_Mensaje = 0
                                                    }
                                                };
                        // The array holds the same fields as the SQL version's result set, plus
                        // Info_Adicional. Info_Adicional is read but not copied into the response.
                        var oRetorno2 = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString2, detecto2);

                        foreach (var respuesta2 in oRetorno2)
                        {
                            // Convert.ToInt16 throws OverflowException for a flag outside
                            // -32768..32767.
                            oRetorno.Flag_Habilitado = Convert.ToInt16(respuesta2.Flag_Habilitado);
                            oRetorno.Mensaje = respuesta2.Mensaje;
                            oRetorno.Info = respuesta2.Info;
                            oRetorno.Foto = respuesta2.Foto;
                            oRetorno.Id_Cliente = respuesta2.Id_Cliente;
                            oRetorno.Id_Cliente_Ref = respuesta2.Id_Cliente_Ref;
                            oRetorno.Tiempo_Mensaje = respuesta2.Tiempo_Mensaje;
                        }

                    }
                    else
                    {
                        throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: RegistrarAccesoPOST. Excepción Rta POST. Detalle: Status: " + respuesta.status + " - Mensaje: " + respuesta.message);
                    }
                }
            }
            catch (WebException ex)
            {
                throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: RegistrarAccesoPOST. Excepción Conexion. Detalle: " + ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: RegistrarAccesoPOST. Excepción General. Detalle: " + ex.Message);
            }

            return oRetorno;
        }

        /// <summary>
        /// Ejecuta el SP que registra un acceso desde el clever sca, teniendo como ambito de ejecucion el web service
        /// </summary>
        public RespuestaCleverSCA RegistrarAcceso_SinGrabadoPOST(AccesoCleverSCA pEntidadAccesoClever, ConfiguracionesApp pObjConfigApp)
        {
            //Extraigo del objeto de configuraciones de la aplicacion los datos necesarios
            string pServidorPOST = pObjConfigApp.ServidorPOST;
            string pNombreBD = pObjConfigApp.BaseDatos;
            string pTokenAPI = pObjConfigApp.TokenAPI;

            RespuestaCleverSCA oRetorno = new RespuestaCleverSCA();
            WebClient client = new WebClient(); //Creamos un cliente 
            NameValueCollection parametros = new NameValueCollection(); //Creamos una collection que pasara los datos por medio del metodo POST
            Byte[] responseData = new byte[5000]; //creamos un arreglo de bytes que recibira la respueta del servidor
            String responseString;
            String responseString2;


            parametros["token"] = pTokenAPI;//Este parametro se utiliza para seguridad. Para pode usar el recurso, el mismo es enviado por referencia web.config. Nunca en duro
            // Uses its own endpoint key for the no-store variant instead of a flag in the data;
            // the data fields are the same as in RegistrarAccesoPOST.
            parametros["CP_SCA_RegistrarAcceso_SinGrabado"] = "1";//Identificador del endpoint
            parametros["db"] = pNombreBD;//variable que envio por parámetro la base de datos            

            parametros["data"] = @"{""pId_Controlador"":""" + pEntidadAccesoClever.Id_Controlador.ToString() + @""",""pTipoAcceso"":""" + ValorJson(pEntidadAccesoClever.TipoAcceso.ToString()) + @""",""pFecha"":""" + pEntidadAccesoClever.Fecha.ToString("yyyy-MM-ddTHH:mm:ss") + @""",""pFechaEvento"":""" + pEntidadAccesoClever.FechaEvento.ToString("yyyy-MM-ddTHH:mm:ss") + @""",""pTag"":""" + ValorJson(pEntidadAccesoClever.Tag) + @""",""pDoc"":""" + ValorJson(pEntidadAccesoClever.Doc.ToString()) + @""",""pHue"":""" + ValorJson(pEntidadAccesoClever.Hue) + @""",""pCba"":""" + ValorJson(pEntidadAccesoClever.Cba) + @""",""pDma"":""" + ValorJson(pEntidadAccesoClever.Dma) + @""",""pFlag_Permite_Paso"":""" + ValorJson(pEntidadAccesoClever.Flag_Permite_Paso) + @"""}";

            try
            {
                responseData = client.UploadValues(pServidorPOST, "POST", parametros); //utilizamos el metodo UploadValues (URL1,METODOSABC,NAMEVALUECOLLECTION)
                responseString = Encoding.UTF8.GetString(responseData); //Guarda el array de bytes en un string utilizando el metodo GetString de la codificacion
                responseString = responseString.Trim();
                responseString = "[" + responseString + "]";
                var arregloRta = new[] {
                                            new
                                            {
                                                status = 0,
                                                message = ""
                                            }
                                        };
                var detecto = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString, arregloRta);

                foreach (var respuesta in detecto)
                {
                    if (respuesta.status == 200)
                    {
                        //Comienzo el tratamiento del dato devuelto en la RTA. TIENE QUE SER EXACTO AL RETORNO QUE TIRA EL POST
                        responseString2 = Encoding.UTF8.GetString(responseData);
                        responseString2 = responseString2.Trim();
                        responseString2 = responseString2.Remove(0, 8);
                        responseString2 = responseString2.Split(']')[0];
                        responseString2 = responseString2 + "]";

                        var detecto2 = new[] {
                                                    new
                                                    {
                                                        Flag_Habilitado = 0,
                                                        Mensaje = "",
                                                        Info = "",
                                                        Foto = "",
                                                        Info_Adicional = "",
                                                        Id_Cliente = 0,
                                                        Id_Cliente_Ref = 0,
                                                        Tiempo_Mensaje = 0
                                                    }
                                                };
                        var oRetorno2 = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString2, detecto2);

                        foreach (var respuesta2 in oRetorno2)
                        {
                            oRetorno.Flag_Habilitado = Convert.ToInt16(respuesta2.Flag_Habilitado);
                            oRetorno.Mensaje = respuesta2.Mensaje;
                            oRetorno.Info = respuesta2.Info;
                            oRetorno.Foto = respuesta2.Foto;
                            oRetorno.Id_Cliente = respuesta2.Id_Cliente;
                            oRetorno.Id_Cliente_Ref = respuesta2.Id_Cliente_Ref;
                            oRetorno.Tiempo_Mensaje = respuesta2.Tiempo_Mensaje;
                        }

                    }
                    else
                    {
                        throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: RegistrarAcceso_SinGrabadoPOST. Excepción Rta POST. Detalle: Status: " + respuesta.status + " - Mensaje: " + respuesta.message);
                    }
                }
            }
            catch (WebException ex)
            {
                throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: RegistrarAcceso_SinGrabadoPOST. Excepción Conexion. Detalle: " + ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: RegistrarAcceso_SinGrabadoPOST. Excepción General. Detalle: " + ex.Message);
            }

            return oRetorno;
        }

        /// <summary>
        /// Ejecuta la FUNCION que recibe un identificador de cliente, y retorna un dato segun el identificador: apellido y nombre, documento, etc.
        /// </summary>
        public string ObtenerApeNomCliente(int pId_cliente)
        {
            string sRetorno = "";
            
            // The id is an int, so concatenating it only ever adds digits and an optional minus
            // sign to the SQL text.
            string sSQL = @"SELECT dbo.CF_SCA_Cliente_ApeNom("+pId_cliente.ToString()+@") AS Ape_Nom";

            SqlConnection cn = new SqlConnection(Conexion.strConexion);
            SqlCommand cmd = new SqlCommand(sSQL, cn);

            try
            {
                cn.Open();
                SqlDataReader dr = cmd.ExecuteReader();

                dr.Read();
                // The scalar call returns one row. A NULL name comes back as an empty string
                // through DBNull.ToString.
                if (dr.HasRows)
                {
                    sRetorno = dr["Ape_Nom"].ToString();
                }

            }
            catch (SqlException ex)
            {
                throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: ObtenerApeNomCliente. Excepción Base de Datos. Detalle: " + ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: ObtenerApeNomCliente. Excepción General. Detalle: " + ex.Message);
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                {
                    cn.Close();
                }
            }

            return sRetorno;
        }

        /// <summary>
        /// Ejecuta la FUNCION que recibe un identificador de cliente, y retorna un dato segun el identificador: apellido y nombre, documento, etc. OBTENIDO POR POST
        /// </summary>
        public string ObtenerApeNomClientePOST(int pId_cliente, ConfiguracionesApp pObjConfigApp)
        {
            //Extraigo del objeto de configuraciones de la aplicacion los datos necesarios
            string pServidorPOST = pObjConfigApp.ServidorPOST;
            string pNombreBD = pObjConfigApp.BaseDatos;
            string pTokenAPI = pObjConfigApp.TokenAPI;

            string sRetorno = "";
            WebClient client = new WebClient(); //Creamos un cliente 
            NameValueCollection parametros = new NameValueCollection(); //Creamos una collection que pasara los datos por medio del metodo POST
            Byte[] responseData = new byte[5000]; //creamos un arreglo de bytes que recibira la respueta del servidor
            String responseString;
            String responseString2;

            parametros["token"] = pTokenAPI;//Este parametro se utiliza para seguridad. Para pode usar el recurso, el mismo es enviado por referencia web.config. Nunca en duro
            parametros["CF_SCA_Cliente_ApeNom"] = "1";//Identificador del endpoint
            parametros["db"] = pNombreBD;//variable que envio por parámetro la base de datos            
            
            // The client id is sent as text under the key pId_cliente, with a lower-case c, as the
            // API expects.
            parametros["data"] = @"{""pId_cliente"":""" + pId_cliente.ToString() + @"""}";

            try
            {
                responseData = client.UploadValues(pServidorPOST, "POST", parametros); //utilizamos el metodo UploadValues (URL1,METODOSABC,NAMEVALUECOLLECTION)
                responseString = Encoding.UTF8.GetString(responseData); //Guarda el array de bytes en un string utilizando el metodo GetString de la codificacion
                responseString = responseString.Trim();
                responseString = "[" + responseString + "]";
                var arregloRta = new[] {
                                            new
                                            {
                                                status = 0,
                                                message = ""
                                            }
                                        };
                var detecto = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString, arregloRta);

                foreach (var respuesta in detecto)
                {
                    if (respuesta.status == 200)
                    {
                        //Comienzo el tratamiento del dato devuelto en la RTA. TIENE QUE SER EXACTO AL RETORNO QUE TIRA EL POST
                        responseString2 = Encoding.UTF8.GetString(responseData);
                        responseString2 = responseString2.Trim();
                        // Cut just after the data object, at its closing brace, so a name with a
                        // comma such as "PEREZ, JUAN" stays whole; then the same {"data": strip.
                        responseString2 = responseString2.Substring(0, responseString2.IndexOf("},") + 1);
                        responseString2 = responseString2.Remove(0, 8);

                        responseString2 = "[" + responseString2 + "]";

                        var detecto2 = new[] {
                                                    new
                                                    {
                                                        ApeNom = "",
                                                    }
                                                };
                        var oRetorno2 = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString2, detecto2);

                        foreach (var respuesta2 in oRetorno2)
                        {
                            // ToString throws if ApeNom is absent or null. That is reported as a
                            // general exception.
                            sRetorno = respuesta2.ApeNom.ToString();
                        }

                    }
                    else
                    {
                        throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: ObtenerApeNomClientePOST. Excepción Rta POST. Detalle: Status: " + respuesta.status + " - Mensaje: " + respuesta.message);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: ObtenerApeNomClientePOST. Excepción General. Detalle: " + ex.Message);
            }

            return sRetorno;
        }

        /// <summary>
        /// Registrar Log OBTENIDO POR POST
        /// </summary>
        public void RegistrarLogErrorPOST(string pDescripcionLog, string pTipoLog, int pId_Acceso, ConfiguracionesApp pObjConfigApp)
        {
            //Extraigo del objeto de configuraciones de la aplicacion los datos necesarios
            string pServidorPOST = pObjConfigApp.ServidorPOST;
            string pNombreBD = pObjConfigApp.BaseDatos;
            string pTokenAPI = pObjConfigApp.TokenAPI;

            string sRetorno;
            WebClient client = new WebClient(); //Creamos un cliente 
            NameValueCollection parametros = new NameValueCollection(); //Creamos una collection que pasara los datos por medio del metodo POST
            Byte[] responseData = new byte[5000]; //creamos un arreglo de bytes que recibira la respueta del servidor
            String responseString;
            String responseString2;
            // The log time is taken on this machine when the method starts, not on the server.
            DateTime dtCurrentDate = DateTime.Now;

            parametros["token"] = pTokenAPI;//Este parametro se utiliza para seguridad. Para pode usar el recurso, el mismo es enviado por referencia web.config. Nunca en duro
            parametros["CP_SCA_RegistrarLog"] = "1";//Identificador del endpoint
            parametros["db"] = pNombreBD;//variable que envio por parámetro la base de datos            
            // pId_Acceso is an int and is written unescaped. The type and the description are
            // escaped, so free text with quotes is allowed.
            parametros["data"] = @"{""pFecha"":""" + dtCurrentDate.ToString("yyyy-MM-ddTHH:mm:ss") + @""",""pTipo"":""" + ValorJson(pTipoLog) + @""",""pDescripcion"":""" + ValorJson(pDescripcionLog) + @""",""pId_Acceso"":""" + pId_Acceso + @"""}";

            try
            {
                responseData = client.UploadValues(pServidorPOST, "POST", parametros); //utilizamos el metodo UploadValues (URL1,METODOSABC,NAMEVALUECOLLECTION)
                responseString = Encoding.UTF8.GetString(responseData); //Guarda el array de bytes en un string utilizando el metodo GetString de la codificacion
                responseString = responseString.Trim();
                responseString = "[" + responseString + "]";
                var arregloRta = new[] {
                                            new
                                            {
                                                status = 0,
                                                message = ""
                                            }
                                        };
                var detecto = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString, arregloRta);

                foreach (var respuesta in detecto)
                {
                    if (respuesta.status == 200)
                    {
                        //Comienzo el tratamiento del dato devuelto en la RTA. TIENE QUE SER EXACTO AL RETORNO QUE TIRA EL POST
                        responseString2 = Encoding.UTF8.GetString(responseData);
                        responseString2 = responseString2.Trim();
                        responseString2 = responseString2.Remove(0, 8);
                        responseString2 = responseString2.Split(']')[0];
                        responseString2 = responseString2 + "]";

                        var detecto2 = new[] {
                                                    new
                                                    {
                                                        MensajeRespuesta = "",
                                                    }
                                                };
                        var oRetorno2 = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString2, detecto2);

                        foreach (var respuesta2 in oRetorno2)
                        {
                            // The reply text is read into sRetorno but never returned. A failure
                            // shows up only as an exception.
                            sRetorno = respuesta2.MensajeRespuesta;
                        }

                    }
                    else
                    {
                        throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: RegistrarLogErrorPOST. Excepción Grabar Log POST. Detalle: Status: " + respuesta.status + " - Mensaje: " + respuesta.message);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: RegistrarLogErrorPOST. Excepción General. Detalle: " + ex.Message);
            }
        }

        /// <summary>
        /// Obtener identificador de cliente. OBTENIDO POR POST
        /// </summary>
        public int ObtenerId_ClientePOST(string pDato, ConfiguracionesApp pObjConfigApp)
        {
            //Extraigo del objeto de configuraciones de la aplicacion los datos necesarios
            string pServidorPOST = pObjConfigApp.ServidorPOST;
            string pNombreBD = pObjConfigApp.BaseDatos;
            string pTokenAPI = pObjConfigApp.TokenAPI;

            int iRetorno = 0;
            WebClient client = new WebClient(); //Creamos un cliente 
            NameValueCollection parametros = new NameValueCollection(); //Creamos una collection que pasara los datos por medio del metodo POST
            Byte[] responseData = new byte[5000]; //creamos un arreglo de bytes que recibira la respueta del servidor
            String responseString;
            String responseString2;

            parametros["token"] = pTokenAPI;//Este parametro se utiliza para seguridad. Para pode usar el recurso, el mismo es enviado por referencia web.config. Nunca en duro
            parametros["CF_SCA_IdentifIdCliente"] = "1";//Identificador del endpoint
            parametros["db"] = pNombreBD;//variable que envio por parámetro la base de datos            
            // The search value is free text and is escaped. The server decides which field it
            // matches.
            parametros["data"] = @"{""pDato"":""" + ValorJson(pDato) + @"""}";

            try
            {
                responseData = client.UploadValues(pServidorPOST, "POST", parametros); //utilizamos el metodo UploadValues (URL1,METODOSABC,NAMEVALUECOLLECTION)
                responseString = Encoding.UTF8.GetString(responseData); //Guarda el array de bytes en un string utilizando el metodo GetString de la codificacion
                responseString = responseString.Trim();
                responseString = "[" + responseString + "]";
                var arregloRta = new[] {
                                            new
                                            {
                                                status = 0,
                                                message = ""
                                            }
                                        };
                var detecto = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString, arregloRta);

                foreach (var respuesta in detecto)
                {
                    if (respuesta.status == 200)
                    {
                        //Comienzo el tratamiento del dato devuelto en la RTA. TIENE QUE SER EXACTO AL RETORNO QUE TIRA EL POST
                        responseString2 = Encoding.UTF8.GetString(responseData);
                        responseString2 = responseString2.Trim();
                        responseString2 = responseString2.Split(',')[0];
                        responseString2 = responseString2.Remove(0, 8);

                        responseString2 = "[" + responseString2 + "]";

                        var detecto2 = new[] {
                                                    new
                                                    {
                                                        // Id_Cliente is read as a string and then converted.
                                                        // A null gives 0, and non-numeric text throws
                                                        // FormatException, which is reported as a general
                                                        // exception.
                                                        Id_Cliente = "",
                                                    }
                                                };
                        var oRetorno2 = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString2, detecto2);

                        foreach (var respuesta2 in oRetorno2)
                        {
                            iRetorno = Convert.ToInt32(respuesta2.Id_Cliente);
                        }

                    }
                    else
                    {
                        throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: ObtenerId_ClientePOST. Excepción Rta POST. Detalle: Status: " + respuesta.status + " - Mensaje: " + respuesta.message);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: ObtenerId_ClientePOST. Excepción General. Detalle: " + ex.Message);
            }

            return iRetorno;
        }

        /// <summary>
        /// Registrar en Tabla Visita. OBTENIDO POR POST
        /// </summary>
        public int RegistrarVisitaPOST(Visita pObjEntidadVisita, ConfiguracionesApp pObjConfigApp)
        {
            //Extraigo del objeto de configuraciones de la aplicacion los datos necesarios
            string pServidorPOST = pObjConfigApp.ServidorPOST;
            string pNombreBD = pObjConfigApp.BaseDatos;
            string pTokenAPI = pObjConfigApp.TokenAPI;

            int iRetorno = 0;
            WebClient client = new WebClient(); //Creamos un cliente 
            NameValueCollection parametros = new NameValueCollection(); //Creamos una collection que pasara los datos por medio del metodo POST
            Byte[] responseData = new byte[5000]; //creamos un arreglo de bytes que recibira la respueta del servidor
            String responseString;
            String responseString2;

            parametros["token"] = pTokenAPI;//Este parametro se utiliza para seguridad. Para pode usar el recurso, el mismo es enviado por referencia web.config. Nunca en duro
            parametros["CP_Clientes_Visitas"] = "1";//Identificador del endpoint
            parametros["db"] = pNombreBD;//variable que envio por parámetro la base de datos            

            // Fecha_Nac is sent as yyyyMMdd with no separators, unlike the ISO timestamps used in
            // the access calls. For example, 5 July 1990 becomes 19900705.
            parametros["data"] = @"{""pApellido"":""" + ValorJson(pObjEntidadVisita.Apellido) + @""",""pNombre"":""" + ValorJson(pObjEntidadVisita.Nombre) + @""",""pDoc_Nro"":""" + ValorJson(pObjEntidadVisita.Doc_Nro.ToString()) + @""",""pSexo"":""" + ValorJson(pObjEntidadVisita.Sexo) + @""",""pFecha_Nac"":""" + pObjEntidadVisita.Fecha_Nac.ToString("yyyyMMdd") + @""",""pId_Tipo_Cli"":""" + ValorJson(pObjEntidadVisita.Id_Tipo_Cli.ToString()) + @""",""pMotivoIngreso"":""" + ValorJson(pObjEntidadVisita.MotivoIngreso) + @""",""pId_Usuario_Alta"":""" + ValorJson(pObjEntidadVisita.Id_Usuario_Alta.ToString()) + @""",""pId_Cliente"":""" + ValorJson(pObjEntidadVisita.Id_Cliente.ToString()) + @""",""pId_Controlador"":""" + ValorJson(pObjEntidadVisita.Id_Controlador.ToString()) + @""",""pFlag_GrabaRegistro"":""" + ValorJson(pObjEntidadVisita.Flag_GrabaRegistro.ToString()) + @""",""pCredencial_Nro"":""" + ValorJson(pObjEntidadVisita.Credencial_Nro) + @""",""pFoto"":""" + ValorJson(pObjEntidadVisita.Foto) + @""",""pFlag_Permite_Paso"":""" + ValorJson(pObjEntidadVisita.Flag_Permite_Paso.ToString()) + @""",""pId_CD_Motivo"":""" + ValorJson(pObjEntidadVisita.Id_CD_Motivo.ToString()) + @"""}";

            try
            {
                responseData = client.UploadValues(pServidorPOST, "POST", parametros); //utilizamos el metodo UploadValues (URL1,METODOSABC,NAMEVALUECOLLECTION)
                responseString = Encoding.UTF8.GetString(responseData); //Guarda el array de bytes en un string utilizando el metodo GetString de la codificacion
                responseString = responseString.Trim();
                responseString = "[" + responseString + "]";
                var arregloRta = new[] {
                                            new
                                            {
                                                status = 0,
                                                message = ""
                                            }
                                        };
                var detecto = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString, arregloRta);

                foreach (var respuesta in detecto)
                {
                    if (respuesta.status == 200)
                    {
                        //Comienzo el tratamiento del dato devuelto en la RTA. TIENE QUE SER EXACTO AL RETORNO QUE TIRA EL POST
                        responseString2 = Encoding.UTF8.GetString(responseData);
                        responseString2 = responseString2.Trim();
                        responseString2 = responseString2.Remove(0, 8);
                        responseString2 = responseString2.Split(']')[0];
                        responseString2 = responseString2 + "]";

                        var detecto2 = new[] {
                                                    new
                                                    {
                                                        Id_Log = 0,
                                                        Id_Cliente = 0,
                                                        Id_Cliente_Ref = 0,
                                                        Id_Visita_Cliente = 0,
                                                        Id_Visita_Control = 0,
                                                        TimeStamp_Registro = "",
                                                        MensajeRespuesta = 0
                                                    }
                                                };
                        var oRetorno2 = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString2, detecto2);

                        foreach (var respuesta2 in oRetorno2)
                        {
                            // Only Id_Cliente is returned from the reply. The other fields are
                            // parsed for the shape of the object and then discarded.
                            iRetorno = respuesta2.Id_Cliente;
                        }

                    }
                    else
                    {
                        throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: RegistrarVisitaPOST. Excepción Rta POST. Detalle: Status: " + respuesta.status + " - Mensaje: " + respuesta.message);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: RegistrarVisitaPOST. Excepción General. Detalle: " + ex.Message);
            }

            return iRetorno;
        }

        /// <summary>
        /// Registrar en Tabla Patente. OBTENIDO POR POST
        /// </summary>
        public string RegistrarPatentePOST(Patente pObjEntidadPatente, ConfiguracionesApp pObjConfigApp, int TraerMax_Patente)
        {
            //Extraigo del objeto de configuraciones de la aplicacion los datos necesarios
            string pServidorPOST = pObjConfigApp.ServidorPOST;
            string pNombreBD = pObjConfigApp.BaseDatos;
            string pTokenAPI = pObjConfigApp.TokenAPI;

            string cRetorno = "";
            WebClient client = new WebClient(); //Creamos un cliente 
            NameValueCollection parametros = new NameValueCollection(); //Creamos una collection que pasara los datos por medio del metodo POST
            Byte[] responseData = new byte[5000]; //creamos un arreglo de bytes que recibira la respueta del servidor
            String responseString;
            String responseString2;

            parametros["token"] = pTokenAPI;//Este parametro se utiliza para seguridad. Para pode usar el recurso, el mismo es enviado por referencia web.config. Nunca en duro
            parametros["CP_Clientes_Patente"] = "1";//Identificador del endpoint
            parametros["db"] = pNombreBD;//variable que envio por parámetro la base de datos            

            // TraerMax_Patente is passed as its decimal text without escaping. The ids are escaped
            // after ToString.
            parametros["data"] = @"{""pId_Cliente"":""" + ValorJson(pObjEntidadPatente.Id_Cliente.ToString()) + @""",""pId_Cliente_Ref"":""" + ValorJson(pObjEntidadPatente.Id_Cliente_Ref.ToString()) + @""",""pId_Cliente_Externo"":""" + ValorJson(pObjEntidadPatente.Id_Cliente_Externo) + @""",""pTraerMax_Patente"":""" + TraerMax_Patente.ToString() + @""",""pId_Controlador"":""" + ValorJson(pObjEntidadPatente.Id_Controlador.ToString()) + @"""}";

            try
            {
                responseData = client.UploadValues(pServidorPOST, "POST", parametros); //utilizamos el metodo UploadValues (URL1,METODOSABC,NAMEVALUECOLLECTION)
                responseString = Encoding.UTF8.GetString(responseData); //Guarda el array de bytes en un string utilizando el metodo GetString de la codificacion
                responseString = responseString.Trim();
                responseString = "[" + responseString + "]";
                var arregloRta = new[] {
                                            new
                                            {
                                                status = 0,
                                                message = ""
                                            }
                                        };
                var detecto = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString, arregloRta);

                foreach (var respuesta in detecto)
                {
                    if (respuesta.status == 200)
                    {
                        //Comienzo el tratamiento del dato devuelto en la RTA. TIENE QUE SER EXACTO AL RETORNO QUE TIRA EL POST
                        responseString2 = Encoding.UTF8.GetString(responseData);
                        responseString2 = responseString2.Trim();
                        responseString2 = responseString2.Remove(0, 8);
                        responseString2 = responseString2.Split(']')[0];
                        responseString2 = responseString2 + "]";

                        var detecto2 = new[] {
                                                    new
                                                    {
                                                        Id_Log = 0,
                                                        Id_Cliente = 0,
                                                        Id_Cliente_Ref = 0,
                                                        Id_Visita_Cliente = 0,
                                                        Id_Visita_Control = 0,
                                                        TimeStamp_Registro = "",
                                                        MensajeRespuesta = ""
                                                    }
                                                };
                        var oRetorno2 = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString2, detecto2);

                        foreach (var respuesta2 in oRetorno2)
                        {
                            // The client id is returned as text; it stays empty if the data array
                            // is empty.
                            cRetorno = respuesta2.Id_Cliente.ToString();
                        }

                    }
                    else
                    {
                        throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: RegistrarPatentePOST. Excepción Rta POST. Detalle: Status: " + respuesta.status + " - Mensaje: " + respuesta.message);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: RegistrarPatentePOST. Excepción General. Detalle: " + ex.Message);
            }

            return cRetorno;
        }

        /// <summary>
        /// Ejecuta la FUNCION que recibe un identificador de cliente, y retorna un dato de tipo VARCHAR con los datos adicionales, OBTENIDO POR POST
        /// </summary>
        public string ObtenerDatosAdicionalesPOST(int pId_cliente, ConfiguracionesApp pObjConfigApp)
        {
            //Extraigo del objeto de configuraciones de la aplicacion los datos necesarios
            string pServidorPOST = pObjConfigApp.ServidorPOST;
            string pNombreBD = pObjConfigApp.BaseDatos;
            string pTokenAPI = pObjConfigApp.TokenAPI;

            string sRetorno = "";
            WebClient client = new WebClient(); //Creamos un cliente 
            NameValueCollection parametros = new NameValueCollection(); //Creamos una collection que pasara los datos por medio del metodo POST
            Byte[] responseData = new byte[5000]; //creamos un arreglo de bytes que recibira la respueta del servidor
            String responseString;
            String responseString2;

            parametros["token"] = pTokenAPI;//Este parametro se utiliza para seguridad. Para pode usar el recurso, el mismo es enviado por referencia web.config. Nunca en duro
            parametros["CF_SCA_DatosAdicionales"] = "1";//Identificador del endpoint
            parametros["db"] = pNombreBD;//variable que envio por parámetro la base de datos            

            // pId_Evento is always "0". The date is today's local date in yyyyMMdd form, so the
            // answer can change at midnight.
            parametros["data"] = @"{""pId_cliente"":""" + pId_cliente.ToString() + @""",""pId_Evento"":""0"",""pFecha"":""" + DateTime.Now.ToString("yyyyMMdd") + @"""}";

            try
            {
                responseData = client.UploadValues(pServidorPOST, "POST", parametros); //utilizamos el metodo UploadValues (URL1,METODOSABC,NAMEVALUECOLLECTION)
                responseString = Encoding.UTF8.GetString(responseData); //Guarda el array de bytes en un string utilizando el metodo GetString de la codificacion
                responseString = responseString.Trim();
                responseString = "[" + responseString + "]";
                var arregloRta = new[] {
                                            new
                                            {
                                                status = 0,
                                                message = ""
                                            }
                                        };
                var detecto = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString, arregloRta);

                foreach (var respuesta in detecto)
                {
                    if (respuesta.status == 200)
                    {
                        //Comienzo el tratamiento del dato devuelto en la RTA. TIENE QUE SER EXACTO AL RETORNO QUE TIRA EL POST
                        responseString2 = Encoding.UTF8.GetString(responseData);
                        responseString2 = responseString2.Trim();
                        // Cut just after the data object, as ObtenerApeNomClientePOST does, so
                        // additional data containing a comma stays whole.
                        responseString2 = responseString2.Substring(0, responseString2.IndexOf("},") + 1);
                        responseString2 = responseString2.Remove(0, 8);
                        responseString2 = "[" + responseString2 + "]";

                        var detecto2 = new[] {
                                                    new
                                                    {
                                                        datosAdicionales = "",
                                                    }
                                                };
                        var oRetorno2 = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString2, detecto2);

                        foreach (var respuesta2 in oRetorno2)
                        {
                            sRetorno = respuesta2.datosAdicionales.ToString();
                        }

                    }
                    else
                    {
                        throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: ObtenerDatosAdicionalesPOST. Excepción Rta POST. Detalle: Status: " + respuesta.status + " - Mensaje: " + respuesta.message);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: ObtenerDatosAdicionalesPOST. Excepción General. Detalle: " + ex.Message);
            }

            return sRetorno;
        }

        /// <summary>
        /// Ejecuta la FUNCION que recibe un listado de controladores, y retorna un listado de novedades pendientes de procesar, OBTENIDO POR POST
        /// </summary>
        public List<Listas_Blancas_Novedades> DescargarNovedadesPOST(ConfiguracionesApp pObjConfigApp, string pListado_Id_Controladores)
        {
            //Extraigo del objeto de configuraciones de la aplicacion los datos necesarios
            string pServidorPOST = pObjConfigApp.ServidorPOST;
            string pNombreBD = pObjConfigApp.BaseDatos;
            string pTokenAPI = pObjConfigApp.TokenAPI;

            List<Listas_Blancas_Novedades> cRetorno = new List<Listas_Blancas_Novedades>();
            WebClient client = new WebClient(); //Creamos un cliente 
            NameValueCollection parametros = new NameValueCollection(); //Creamos una collection que pasara los datos por medio del metodo POST
            Byte[] responseData = new byte[5000]; //creamos un arreglo de bytes que recibira la respueta del servidor
            String responseString;
            String responseString2;

            int largoResponse = 0;

            parametros["token"] = pTokenAPI;//Este parametro se utiliza para seguridad. Para pode usar el recurso, el mismo es enviado por referencia web.config. Nunca en duro
            parametros["CP_SCA_DescargarNovedades"] = "1";//Identificador del endpoint
            parametros["db"] = pNombreBD;//variable que envio por parámetro la base de datos            
            // The controller list is sent as one escaped string. Its format is left to the server.
            parametros["data"] = @"{""pListado_Id_Controladores"":""" + ValorJson(pListado_Id_Controladores) + @"""}";

            try
            {
                responseData = client.UploadValues(pServidorPOST, "POST", parametros); //utilizamos el metodo UploadValues (URL1,METODOSABC,NAMEVALUECOLLECTION)
                responseString = Encoding.UTF8.GetString(responseData); //Guarda el array de bytes en un string utilizando el metodo GetString de la codificacion
                responseString = responseString.Trim();
                responseString = "[" + responseString + "]";
                var arregloRta = new[] {
                                            new
                                            {
                                                status = 0,
                                                message = ""
                                            }
                                        };
                var detecto = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString, arregloRta);

                foreach (var respuesta in detecto)
                {
                    if (respuesta.status == 200)
                    {
                        //Comienzo el tratamiento del dato devuelto en la RTA. TIENE QUE SER EXACTO AL RETORNO QUE TIRA EL PROCEDIMIENTO DE ACCESO A DATOS
                        responseString2 = Encoding.UTF8.GetString(responseData);
                        largoResponse = responseString2.Length;
                        // A body of 39 characters or fewer is taken as an envelope whose data
                        // array is empty. In that case the method returns an empty list and no
                        // parse is attempted. The length is measured before Trim, so surrounding
                        // whitespace counts toward the 39.
                        if (largoResponse > 39)//Osea, que exista un respuesta distinta de [] en la data.
                        {                            
                            responseString2 = responseString2.Trim();
                            // Same 8-character strip as the other list calls: the body must begin
                            // with {"data":[ with no whitespace or other key before it.
                            responseString2 = responseString2.Remove(0, 8);
                            responseString2 = responseString2.Split(']')[0];
                            responseString2 = responseString2 + "]";

                            var detecto2 = new[] {
                                                        new
                                                        {
                                                            Id_Controlador = 0,
                                                            Id_Novedad = 0,
                                                            Id_Cliente = 0,
                                                            Credencial_Nro = "",
                                                            Credencial_Nro_Anterior = "",
                                                            Razon_Social = "",
                                                            Flag_Tiene_Huella = 0
                                                        }
                                                    };
                            var oRetorno2 = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString2, detecto2);

                            foreach (var respuesta2 in oRetorno2)
                            {
                                // Each element becomes one Listas_Blancas_Novedades, in the order
                                // the server sent them.
                                Listas_Blancas_Novedades nuevaNovedad = new Listas_Blancas_Novedades();
                                nuevaNovedad.Id_Controlador = respuesta2.Id_Controlador;
                                nuevaNovedad.Id_Novedad = respuesta2.Id_Novedad;
                                nuevaNovedad.Id_Cliente = respuesta2.Id_Cliente;
                                nuevaNovedad.Credencial_Nro = respuesta2.Credencial_Nro;
                                nuevaNovedad.Credencial_Nro_Anterior = respuesta2.Credencial_Nro_Anterior;
                                nuevaNovedad.Razon_Social = respuesta2.Razon_Social;
                                nuevaNovedad.Flag_Tiene_Huella = respuesta2.Flag_Tiene_Huella;
                                cRetorno.Add(nuevaNovedad);
                            }
                        }
                    }
                    else
                    {
                        throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: DescargarNovedadesPOST. Excepción Rta POST. Detalle: Status: " + respuesta.status + " - Mensaje: " + respuesta.message);
                    }
                }
            }
            catch (WebException ex)
            {
                throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: DescargarNovedadesPOST. Excepción Conexion. Detalle: " + ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: DescargarNovedadesPOST. Excepción General. Detalle: " + ex.Message);
            }
            return cRetorno;
        }

        /// <summary>
        /// Downloads the fingerprint templates of one client and returns one Clientes_HD per
        /// finger. Each carries both the hex text and its bytes, and is tagged with the given
        /// client id and card number.
        /// </summary>
        public List<Clientes_HD> Descargar_Clientes_HuellasPOST(ConfiguracionesApp pObjConfigApp, int pId_Cliente, string pCredencial_Nro)
        {
            //Extraigo del objeto de configuraciones de la aplicacion los datos necesarios
            string pServidorPOST = pObjConfigApp.ServidorPOST;
            string pNombreBD = pObjConfigApp.BaseDatos;
            string pTokenAPI = pObjConfigApp.TokenAPI;

            List<Clientes_HD> cRetorno = new List<Clientes_HD>();
            LectorHuellas oLectorHuella = new LectorHuellas();

            WebClient client = new WebClient(); //Creamos un cliente 
            NameValueCollection parametros = new NameValueCollection(); //Creamos una collection que pasara los datos por medio del metodo POST
            // The larger initial buffer has no effect on the size of the reply, because
            // UploadValues returns a new array.
            Byte[] responseData = new byte[50000]; //creamos un arreglo de bytes que recibira la respueta del servidor
            String responseString;
            String responseString2;

            parametros["token"] = pTokenAPI;//Este parametro se utiliza para seguridad. Para pode usar el recurso, el mismo es enviado por referencia web.config. Nunca en duro
            parametros["CP_SCA_Clientes_Huellas"] = "1";//Identificador del endpoint
            parametros["db"] = pNombreBD;//variable que envio por parámetro la base de datos            

            parametros["data"] = @"{""pId_Cliente"":""" + pId_Cliente.ToString() + @"""}";

            try
            {
                responseData = client.UploadValues(pServidorPOST, "POST", parametros); //utilizamos el metodo UploadValues (URL1,METODOSABC,NAMEVALUECOLLECTION)
                responseString = Encoding.UTF8.GetString(responseData); //Guarda el array de bytes en un string utilizando el metodo GetString de la codificacion
                responseString = responseString.Trim();
                responseString = "[" + responseString + "]";
                var arregloRta = new[] {
                                            new
                                            {
                                                status = 0,
                                                message = ""
                                            }
                                        };
                var detecto = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString, arregloRta);

                foreach (var respuesta in detecto)
                {
                    if (respuesta.status == 200)
                    {
                        //Comienzo el tratamiento del dato devuelto en la RTA. TIENE QUE SER EXACTO AL RETORNO QUE TIRA EL PROCEDIMIENTO DE ACCESO A DATOS
                        responseString2 = Encoding.UTF8.GetString(responseData);
                        responseString2 = responseString2.Trim();
                        responseString2 = responseString2.Remove(0, 8);
                        responseString2 = responseString2.Split(']')[0];
                        responseString2 = responseString2 + "]";

                        var detecto2 = new[] {
                                                    new
                                                    {
                                                        Nro = 0,
                                                        Huella = "",
                                                    }
                                                };
                        var oRetorno2 = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString2, detecto2);

                        foreach (var respuesta2 in oRetorno2)
                        {
                            Clientes_HD nuevoClienteHuella = new Clientes_HD();
                            nuevoClienteHuella.Id_Cliente = pId_Cliente;
                            // The card number must be numeric text that fits in an unsigned 32-bit
                            // value. A null gives 0, other text throws FormatException, and an
                            // out-of-range value throws OverflowException.
                            nuevoClienteHuella.Credencial_Nro = Convert.ToUInt32(pCredencial_Nro);
                            // Nro must lie in 0..255, or Convert.ToByte throws OverflowException.
                            nuevoClienteHuella.Nro = Convert.ToByte(respuesta2.Nro);

                            // The hex text is kept in HuellaST, and the bytes converted by
                            // LectorHuellas are kept in Huella, so both forms stay together.
                            nuevoClienteHuella.HuellaST = respuesta2.Huella;
                            nuevoClienteHuella.Huella = oLectorHuella.ConvertirHexStringAByteArray(respuesta2.Huella);

                            cRetorno.Add(nuevoClienteHuella);
                        }

                    }
                    else
                    {
                        throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: Descargar_Clientes_Huellas. Excepción Rta POST. Detalle: Status: " + respuesta.status + " - Mensaje: " + respuesta.message);
                    }
                }
            }
            catch (WebException ex)
            {
                throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: Descargar_Clientes_Huellas. Excepción Conexion. Detalle: " + ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: Descargar_Clientes_Huellas. Excepción General. Detalle: " + ex.Message);
            }
            return cRetorno;
        }

        /// <summary>
        /// Returns the last accesses of one client exactly as the server sends them: date, time,
        /// result, reason, access and controller. The fields are plain strings.
        /// </summary>
        public List<Ultimos_Acceso> ObtenerUltimosAccesos(ConfiguracionesApp pObjConfigApp, int pId_Cliente)
        {
            //Extraigo del objeto de configuraciones de la aplicacion los datos necesarios
            string pServidorPOST = pObjConfigApp.ServidorPOST;
            string pNombreBD = pObjConfigApp.BaseDatos;
            string pTokenAPI = pObjConfigApp.TokenAPI;

            List<Ultimos_Acceso> cRetorno = new List<Ultimos_Acceso>();
            WebClient client = new WebClient(); //Creamos un cliente 
            NameValueCollection parametros = new NameValueCollection(); //Creamos una collection que pasara los datos por medio del metodo POST
            Byte[] responseData = new byte[50000]; //creamos un arreglo de bytes que recibira la respueta del servidor
            String responseString;
            String responseString2;

            parametros["token"] = pTokenAPI;//Este parametro se utiliza para seguridad. Para pode usar el recurso, el mismo es enviado por referencia web.config. Nunca en duro
            parametros["CP_SCA_Clientes_Ult_Accesos"] = "1";//Identificador del endpoint
            parametros["db"] = pNombreBD;//variable que envio por parámetro la base de datos            

            parametros["data"] = @"{""pId_Cliente"":""" + pId_Cliente.ToString() + @"""}";

            try
            {
                responseData = client.UploadValues(pServidorPOST, "POST", parametros); //utilizamos el metodo UploadValues (URL1,METODOSABC,NAMEVALUECOLLECTION)
                responseString = Encoding.UTF8.GetString(responseData); //Guarda el array de bytes en un string utilizando el metodo GetString de la codificacion
                responseString = responseString.Trim();
                responseString = "[" + responseString + "]";
                var arregloRta = new[] {
                                            new
                                            {
                                                status = 0,
                                                message = ""
                                            }
                                        };
                var detecto = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString, arregloRta);

                foreach (var respuesta in detecto)
                {
                    if (respuesta.status == 200)
                    {
                        //Comienzo el tratamiento del dato devuelto en la RTA. TIENE QUE SER EXACTO AL RETORNO QUE TIRA EL PROCEDIMIENTO DE ACCESO A DATOS
                        responseString2 = Encoding.UTF8.GetString(responseData);
                        responseString2 = responseString2.Trim();
                        responseString2 = responseString2.Remove(0, 8);
                        responseString2 = responseString2.Split(']')[0];
                        responseString2 = responseString2 + "]";


                        var detecto2 = new[] {
                                                    new
                                                    {
                                                        Fecha = "",
                                                        Hora = "",
                                                        Resultado = "",
                                                        Motivo = "",
                                                        Acceso = "",
                                                        Controlador = ""
                            }
                                                };
                        var oRetorno2 = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString2, detecto2);

                        foreach (var respuesta2 in oRetorno2)
                        {
                            Ultimos_Acceso nuevoAcceso = new Ultimos_Acceso();
                            nuevoAcceso.Fecha = respuesta2.Fecha;
                            nuevoAcceso.Hora = respuesta2.Hora;
                            nuevoAcceso.Resultado = respuesta2.Resultado;
                            nuevoAcceso.Motivo = respuesta2.Motivo;
                            nuevoAcceso.Acceso = respuesta2.Acceso;
                            nuevoAcceso.Controlador = respuesta2.Controlador;
                            cRetorno.Add(nuevoAcceso);
                        }

                    }
                    else
                    {
                        throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: ObtenerUltimosAccesos. Excepción Rta POST. Detalle: Status: " + respuesta.status + " - Mensaje: " + respuesta.message);
                    }                   
                }
            }
            catch (SqlException ex)
            {
                throw new Exception("ERROR: Capa_Datos. Clase: CleverSCA. Metodo: ObtenerUltimosAccesos. Exccepcion SQL. Detalle: " + ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR: Capa_Datos. Clase: CleverSCA. Metodo: ObtenerUltimosAccesos. Excepcion Gral. Detalle: " + ex.Message);
            }

            return cRetorno;
        } 

        /// <summary>
        /// Returns the last pCantRegistros entries and exits of the global report for the given
        /// access, one CD_ES per element.
        /// </summary>
        public List<CD_ES> CP_CD_ES_Rpt_Global_Ult_Accesos_POST(ConfiguracionesApp pObjConfigApp, int pCantRegistros, int pId_Acceso)
        {
            //Extraigo del objeto de configuraciones de la aplicacion los datos necesarios
            string pServidorPOST = pObjConfigApp.ServidorPOST;
            string pNombreBD = pObjConfigApp.BaseDatos;
            string pTokenAPI = pObjConfigApp.TokenAPI;

            List<CD_ES> cRetorno = new List<CD_ES>();
            WebClient client = new WebClient(); //Creamos un cliente 
            NameValueCollection parametros = new NameValueCollection(); //Creamos una collection que pasara los datos por medio del metodo POST
            Byte[] responseData = new byte[50000]; //creamos un arreglo de bytes que recibira la respueta del servidor
            String responseString;
            String responseString2;

            parametros["token"] = pTokenAPI;//Este parametro se utiliza para seguridad. Para pode usar el recurso, el mismo es enviado por referencia web.config. Nunca en duro
            parametros["CP_CD_ES_Rpt_Global_Ult_Accesos"] = "1";//Identificador del endpoint
            parametros["db"] = pNombreBD;//variable que envio por parámetro la base de datos            
            // The count is sent under the key pCantUltRegistros, not pCantRegistros.
            parametros["data"] = @"{""pCantUltRegistros"":""" + pCantRegistros.ToString() + @""",""pId_Acceso"":""" + pId_Acceso.ToString() + @"""}";
            // The data text is written to the debug output before the call.
            Debug.WriteLine("Enviado: "+parametros["data"]);

            try
            {
                responseData = client.UploadValues(pServidorPOST, "POST", parametros); //utilizamos el metodo UploadValues (URL1,METODOSABC,NAMEVALUECOLLECTION)
                responseString = Encoding.UTF8.GetString(responseData); //Guarda el array de bytes en un string utilizando el metodo GetString de la codificacion
                responseString = responseString.Trim();
                responseString = "[" + responseString + "]";
                var arregloRta = new[] {
                                            new
                                            {
                                                status = 0,
                                                message = ""
                                            }
                                        };
                var detecto = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString, arregloRta);

                foreach (var respuesta in detecto)
                {
                    if (respuesta.status == 200)
                    {
                        //Comienzo el tratamiento del dato devuelto en la RTA. TIENE QUE SER EXACTO AL RETORNO QUE TIRA EL PROCEDIMIENTO DE ACCESO A DATOS
                        responseString2 = Encoding.UTF8.GetString(responseData);
                        responseString2 = responseString2.Trim();
                        responseString2 = responseString2.Remove(0, 8);
                        responseString2 = responseString2.Split(']')[0];
                        responseString2 = responseString2 + "]";


                        var detecto2 = new[] {
                                                    new
                                                    {
                                                        Id_ES = 0,
                                                        Fecha = "",
                                                        Hora = "",
                                                        Tipo = "",
                                                        Id_Tarjeta = "",
                                                        Id_Cliente = 0,
                                                        Razon_Social = "",
                                                        Resultado = "",
                                                        Observacion = "",
                                                        Id_Controlador = 0,
                                                        Controlador = "",
                                                        Id_Acceso = 0,
                                                        Acceso = ""
                                                    }
                                                };
                        var oRetorno2 = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString2, detecto2);

                        foreach (var respuesta2 in oRetorno2)
                        {
                            CD_ES nuevoCD = new CD_ES();
                            nuevoCD.Id_ES = respuesta2.Id_ES;
                            nuevoCD.Fecha = respuesta2.Fecha;
                            nuevoCD.Hora = respuesta2.Hora;
                            nuevoCD.Tipo = respuesta2.Tipo;
                            nuevoCD.Id_Tarjeta = respuesta2.Id_Tarjeta;
                            nuevoCD.Id_Cliente = respuesta2.Id_Cliente;
                            nuevoCD.Razon_Social = respuesta2.Razon_Social;
                            nuevoCD.Resultado = respuesta2.Resultado;
                            nuevoCD.Observacion = respuesta2.Observacion;
                            nuevoCD.Id_Controlador = respuesta2.Id_Controlador;
                            nuevoCD.Controlador = respuesta2.Controlador;
                            nuevoCD.Id_Acceso = respuesta2.Id_Acceso;
                            nuevoCD.Acceso = respuesta2.Acceso;
                            cRetorno.Add(nuevoCD);
                        }

                    }
                    else
                    {
                        throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: ObtenerUltimosAccesos. Excepción Rta POST. Detalle: Status: " + respuesta.status + " - Mensaje: " + respuesta.message);
                    }
                }
            }
            catch (SqlException ex)
            {
                throw new Exception("ERROR: Capa_Datos. Clase: CleverSCA. Metodo: ObtenerUltimosAccesos. Exccepcion SQL. Detalle: " + ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR: Capa_Datos. Clase: CleverSCA. Metodo: ObtenerUltimosAccesos. Excepcion Gral. Detalle: " + ex.Message);
            }

            return cRetorno;
        }

        /// <summary>
        /// Uses the same endpoint and request as CP_CD_ES_Rpt_Global_Ult_Accesos_POST, but maps
        /// only the filtered subset of fields into CD_ES_Filtro. Fields in the reply that are not
        /// listed are ignored.
        /// </summary>
        public List<CD_ES_Filtro> CP_CD_ES_Rpt_Global_Ult_Accesos_Filtro_POST(ConfiguracionesApp pObjConfigApp, int pCantRegistros, int pId_Acceso)
        {
            //Extraigo del objeto de configuraciones de la aplicacion los datos necesarios
            string pServidorPOST = pObjConfigApp.ServidorPOST;
            string pNombreBD = pObjConfigApp.BaseDatos;
            string pTokenAPI = pObjConfigApp.TokenAPI;

            List<CD_ES_Filtro> cRetorno = new List<CD_ES_Filtro>();
            WebClient client = new WebClient(); //Creamos un cliente 
            NameValueCollection parametros = new NameValueCollection(); //Creamos una collection que pasara los datos por medio del metodo POST
            Byte[] responseData = new byte[50000]; //creamos un arreglo de bytes que recibira la respueta del servidor
            String responseString;
            String responseString2;

            parametros["token"] = pTokenAPI;//Este parametro se utiliza para seguridad. Para pode usar el recurso, el mismo es enviado por referencia web.config. Nunca en duro
            parametros["CP_CD_ES_Rpt_Global_Ult_Accesos"] = "1";//Identificador del endpoint
            parametros["db"] = pNombreBD;//variable que envio por parámetro la base de datos            
            parametros["data"] = @"{""pCantUltRegistros"":""" + pCantRegistros.ToString() + @""",""pId_Acceso"":""" + pId_Acceso.ToString() + @"""}";
            Debug.WriteLine("Enviado: " + parametros["data"]);

            try
            {
                responseData = client.UploadValues(pServidorPOST, "POST", parametros); //utilizamos el metodo UploadValues (URL1,METODOSABC,NAMEVALUECOLLECTION)
                responseString = Encoding.UTF8.GetString(responseData); //Guarda el array de bytes en un string utilizando el metodo GetString de la codificacion
                responseString = responseString.Trim();
                responseString = "[" + responseString + "]";
                var arregloRta = new[] {
                                            new
                                            {
                                                status = 0,
                                                message = ""
                                            }
                                        };
                var detecto = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString, arregloRta);

                foreach (var respuesta in detecto)
                {
                    if (respuesta.status == 200)
                    {
                        //Comienzo el tratamiento del dato devuelto en la RTA. TIENE QUE SER EXACTO AL RETORNO QUE TIRA EL PROCEDIMIENTO DE ACCESO A DATOS
                        responseString2 = Encoding.UTF8.GetString(responseData);
                        responseString2 = responseString2.Trim();
                        responseString2 = responseString2.Remove(0, 8);
                        responseString2 = responseString2.Split(']')[0];
                        responseString2 = responseString2 + "]";


                        var detecto2 = new[] {
                                                    new
                                                    {
                                                        Fecha = "",
                                                        Hora = "",
                                                        Id_Tarjeta = "",
                                                        Id_Cliente = 0,
                                                        Razon_Social = "",
                                                        Resultado = "",
                                                        Id_Controlador = 0,
                                                        Controlador = "",
                                                        Id_Acceso = 0,
                                                        Acceso = ""
                                                    }
                                                };
                        var oRetorno2 = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString2, detecto2);

                        foreach (var respuesta2 in oRetorno2)
                        {
                            CD_ES_Filtro nuevoCD = new CD_ES_Filtro();
                            nuevoCD.Fecha = respuesta2.Fecha;
                            nuevoCD.Hora = respuesta2.Hora;
                            nuevoCD.Id_Tarjeta = respuesta2.Id_Tarjeta;
                            nuevoCD.Id_Cliente = respuesta2.Id_Cliente;
                            nuevoCD.Razon_Social = respuesta2.Razon_Social;
                            nuevoCD.Resultado = respuesta2.Resultado;                       
                            nuevoCD.Id_Controlador = respuesta2.Id_Controlador;
                            nuevoCD.Controlador = respuesta2.Controlador;
                            nuevoCD.Id_Acceso = respuesta2.Id_Acceso;
                            nuevoCD.Acceso = respuesta2.Acceso;
                            cRetorno.Add(nuevoCD);
                        }

                    }
                    else
                    {
                        throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: ObtenerUltimosAccesosFiltro. Excepción Rta POST. Detalle: Status: " + respuesta.status + " - Mensaje: " + respuesta.message);
                    }
                }
            }
            catch (SqlException ex)
            {
                throw new Exception("ERROR: Capa_Datos. Clase: CleverSCA. Metodo: ObtenerUltimosAccesosFiltro. Exccepcion SQL. Detalle: " + ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR: Capa_Datos. Clase: CleverSCA. Metodo: ObtenerUltimosAccesosFiltro. Excepcion Gral. Detalle: " + ex.Message);
            }

            return cRetorno;
        }

        /// <summary>
        /// Reads the last pCantRegistros log entries for the given access from the
        /// CP_SCA_ConsultarLog endpoint. Each entry becomes one CD_LOG.
        /// </summary>
        public List<CD_LOG> CP_CD_LOG_Detallado_Ult_Accesos_POST(ConfiguracionesApp pObjConfigApp, int pCantRegistros, int pId_Acceso)
        {
            //Extraigo del objeto de configuraciones de la aplicacion los datos necesarios
            string pServidorPOST = pObjConfigApp.ServidorPOST;
            string pNombreBD = pObjConfigApp.BaseDatos;
            string pTokenAPI = pObjConfigApp.TokenAPI;

            List<CD_LOG> cRetorno = new List<CD_LOG>();
            WebClient client = new WebClient(); //Creamos un cliente 
            NameValueCollection parametros = new NameValueCollection(); //Creamos una collection que pasara los datos por medio del metodo POST
            Byte[] responseData = new byte[50000]; //creamos un arreglo de bytes que recibira la respueta del servidor
            String responseString;
            String responseString2;

            parametros["token"] = pTokenAPI;//Este parametro se utiliza para seguridad. Para pode usar el recurso, el mismo es enviado por referencia web.config. Nunca en duro
            parametros["CP_SCA_ConsultarLog"] = "1";//Identificador del endpoint
            parametros["db"] = pNombreBD;//variable que envio por parámetro la base de datos            
            parametros["data"] = @"{""pCantUltRegistros"":""" + pCantRegistros.ToString() + @""",""pId_Acceso"":""" + pId_Acceso.ToString() + @"""}";
            Debug.WriteLine("Enviado: " + parametros["data"]);

            try
            {
                responseData = client.UploadValues(pServidorPOST, "POST", parametros); //utilizamos el metodo UploadValues (URL1,METODOSABC,NAMEVALUECOLLECTION)
                responseString = Encoding.UTF8.GetString(responseData); //Guarda el array de bytes en un string utilizando el metodo GetString de la codificacion
                responseString = responseString.Trim();
                responseString = "[" + responseString + "]";
                var arregloRta = new[] {
                                            new
                                            {
                                                status = 0,
                                                message = ""
                                            }
                                        };
                var detecto = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString, arregloRta);

                foreach (var respuesta in detecto)
                {
                    if (respuesta.status == 200)
                    {
                        //Comienzo el tratamiento del dato devuelto en la RTA. TIENE QUE SER EXACTO AL RETORNO QUE TIRA EL PROCEDIMIENTO DE ACCESO A DATOS
                        responseString2 = Encoding.UTF8.GetString(responseData);
                        responseString2 = responseString2.Trim();
                        responseString2 = responseString2.Remove(0, 8);
                        responseString2 = responseString2.Split(']')[0];
                        responseString2 = responseString2 + "]";


                        var detecto2 = new[] {
                                                    new
                                                    {

                                                        // Fecha arrives as text and is stored as text; no
                                                        // date parsing is done here.
                                                        Id_Log = 0,
                                                        Fecha = "",
                                                        Tipo = "",
                                                        Descripcion = ""
                                                    }
                                                };
                        var oRetorno2 = Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(responseString2, detecto2);

                        foreach (var respuesta2 in oRetorno2)
                        {
                            CD_LOG nuevoCD = new CD_LOG();
                            nuevoCD.Id_Log = respuesta2.Id_Log;
                            nuevoCD.Fecha = respuesta2.Fecha;
                            nuevoCD.Tipo = respuesta2.Tipo;
                            nuevoCD.Descripcion = respuesta2.Descripcion;

                            cRetorno.Add(nuevoCD);
                        }

                    }
                    else
                    {
                        throw new Exception("Capa: CapaDatos_PELLEREN. Clase: CleverSCA. Metodo: Log_Detallado. Excepción Rta POST. Detalle: Status: " + respuesta.status + " - Mensaje: " + respuesta.message);
                    }
                }
            }
            catch (SqlException ex)
            {
                throw new Exception("ERROR: Capa_Datos. Clase: CleverSCA. Metodo: Log_Detallado. Exccepcion SQL. Detalle: " + ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR: Capa_Datos. Clase: CleverSCA. Metodo: Log_Detallado. Excepcion Gral. Detalle: " + ex.Message);
            }

            return cRetorno;
        }
    }
}
