/*
 * Runs parameterized queries against MySQL or SQL Server and reshapes the resulting DataTable into
 * JSON-friendly dictionaries, plus a few helpers for pattern checks, hashing and HTML mail. Every
 * query method turns the JObject's properties into named command parameters carrying each value's
 * string form, fills a DataTable through a CargaTabla-style loader, and returns a dictionary with
 * "status" (1 when the loader returned 1, otherwise 0) and "info". On failure "info" holds an
 * error object built from MensajeError. The mail methods read the static server settings, which
 * must be assigned before Enviacorreos is called.
 */
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Net;
using System.Net.Mail;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Net.Http;
using Newtonsoft.Json.Serialization;
using Newtonsoft;
using System.Drawing.Imaging;

namespace PELVANO.Clases
{
    /// <summary>
    /// Inherits the MySQL loader CargaTabla, CargaTablamssql and MensajeError used below, so each
    /// query method works on the connection settings this instance was built with.
    /// </summary>
    public class ClassMetodos : ClassConnexionMySQL
    {
        //Servidor de correo (appsettings.json "Correo"), los asigna Program.cs
        public static string ServidorCorreo;
        public static int PuertoCorreo;
        public static bool SslCorreo;

        public ClassMetodos() : base("")
        {
        }
        /// <summary>
        /// Fetches the "permisos_gen" query from ClassGetSelect and runs it for one user and
        /// resource through Consulta. On failure the status is the integer 0, whose string form is
        /// "0", and "info" is replaced by the bare MensajeError text instead of the msg-ext/msg-int
        /// array.
        /// </summary>
        public Dictionary<string, object> Permisos(int usuario, int recurso)
        {
            ClassGetSelect objGetSelect = new ClassGetSelect();
            JObject parms = new JObject
            {
                { "@id_usuario", usuario },
                { "@id_recurso", recurso }
            };
            string query = objGetSelect.Select("permisos_gen");
            Dictionary<string, object> datos = this.Consulta(query, parms);
            if(datos["status"].ToString() == "0")
            {
                datos["info"] = MensajeError;
            }
            return datos;
        }
        /// <summary>
        /// Builds rows with Arreglo, so each row becomes a dictionary keyed by column name holding
        /// the raw cell objects. Any loader result other than 1 is treated as failure: "info"
        /// becomes a one-element array with the fixed external text "Sin registros" and
        /// MensajeError as the internal text.
        /// </summary>
        public Dictionary<string, object> Consulta(string query, JObject parametros)
        {
            List<MySqlParameter> parameters = new List<MySqlParameter>();
            foreach(KeyValuePair<string, JToken> parametro in parametros)
            {
                // Every value is sent as a string, whatever its JSON type, so a number 5 becomes
                // "5" and the database does any conversion.
                parameters.Add(new MySqlParameter(parametro.Key, parametro.Value.ToString()));
            }
            MySqlCommand cmdConsulta = new MySqlCommand(query);
            cmdConsulta.Parameters.AddRange(parameters.ToArray());
            DataTable dtData = new DataTable();
            int result = this.CargaTabla(cmdConsulta, out dtData);
            int status = 0;
            JArray datos;
            if (result == 1)
            {
                status = 1;
                Dictionary<string, object>[] r = ClassMetodos.Arreglo(dtData);
                datos = JArray.FromObject(r);
            }
            else
            {
                status = 0;
                datos = new JArray();
                JObject info = new JObject
                {
                    { "msg-ext", "Sin registros" },
                    { "msg-int", MensajeError }
                };
                datos.Add(info);
            }
            return new Dictionary<string, object>
            {
                { "status", status },
                { "info", datos }
            };
        }
        /// <summary>
        /// Same contract as Consulta, but rows are produced by serializing the DataTable with
        /// Json.NET and parsing it back, so cell values reach the JArray in Json.NET's DataTable
        /// form rather than as the raw objects Arreglo copies.
        /// </summary>
        public Dictionary<string, object> Consultajs(string query, JObject parametros)
        {
            List<MySqlParameter> parameters = new List<MySqlParameter>();
            foreach (KeyValuePair<string, JToken> parametro in parametros)
            {
                parameters.Add(new MySqlParameter(parametro.Key, parametro.Value.ToString()));
            }
            MySqlCommand cmdConsulta = new MySqlCommand(query);
            cmdConsulta.Parameters.AddRange(parameters.ToArray());
            DataTable dtData = new DataTable();
            int result = this.CargaTabla(cmdConsulta, out dtData);
            int status = 0;
            if (result == 1)
            {
                status = 1;
                var serializedDataTable = JsonConvert.SerializeObject(dtData);
                var datos = JArray.FromObject(JsonConvert.DeserializeObject<JArray>(serializedDataTable));
                return new Dictionary<string, object>
                {
                    { "status", status },
                    { "info", datos }
                };
            }
            else
            {
                status = 0;
                JArray datos = new JArray();
                JObject info = new JObject
                {
                    { "msg-ext", "Sin registros" },
                    { "msg-int", MensajeError }
                };
                datos.Add(info);
                return new Dictionary<string, object>
                {
                    { "status", status },
                    { "info", datos }
                };
            }
        }
        /// <summary>
        /// SQL Server twin of Consultajs: builds SqlParameter objects, loads through
        /// CargaTablamssql and returns the same status/info shape.
        /// </summary>
        public Dictionary<string, object> Consultajsmssql(string query, JObject parametros)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            foreach (KeyValuePair<string, JToken> parametro in parametros)
            {
                parameters.Add(new SqlParameter(parametro.Key, parametro.Value.ToString()));
            }
            SqlCommand cmdConsulta = new SqlCommand(query);
            cmdConsulta.Parameters.AddRange(parameters.ToArray());
            DataTable dtData = new DataTable();
            int result = this.CargaTablamssql(cmdConsulta, out dtData);
            int status = 0;
            if (result == 1)
            {
                status = 1;
                var serializedDataTable = JsonConvert.SerializeObject(dtData);
                var datos = JArray.FromObject(JsonConvert.DeserializeObject<JArray>(serializedDataTable));
                return new Dictionary<string, object>
                {
                    { "status", status },
                    { "info", datos }
                };
            }
            else
            {
                status = 0;
                JArray datos = new JArray();
                JObject info = new JObject
                {
                    { "msg-ext", "Sin registros" },
                    { "msg-int", MensajeError }
                };
                datos.Add(info);
                return new Dictionary<string, object>
                {
                    { "status", status },
                    { "info", datos }
                };
            }
        }
        /// <summary>
        /// Returns a single object rather than an array. On success datos holds the one-element
        /// array from GetDataTable, so datos[0] is the {encabezado, contenido} pair. On failure
        /// datos holds one {"error": MensajeError} object, so datos[0] always exists.
        /// </summary>
        public Dictionary<string, object> Consultatablas(string query, JObject parametros)
        {
            List<MySqlParameter> parameters = new List<MySqlParameter>();
            foreach (KeyValuePair<string, JToken> parametro in parametros)
            {
                parameters.Add(new MySqlParameter(parametro.Key, parametro.Value.ToString()));
            }
            MySqlCommand cmdConsulta = new MySqlCommand(query);
            cmdConsulta.Parameters.AddRange(parameters.ToArray());
            DataTable dtData = new DataTable();
            int result = this.CargaTabla(cmdConsulta, out dtData);
            int status = 0;
            JArray datos = new JArray();
            if (result == 1)
            {
                status = 1;
                Dictionary<string, object>[] encabezado = ClassMetodos.GetDataTable(dtData);
                datos = JArray.FromObject(encabezado);
            }
            else
            {
                status = 0;
                datos.Add(new JObject{
                    {"error", MensajeError}
                });
            }
            return new Dictionary<string, object>
            {
                { "status", status },
                { "info", datos[0] }
            };
        }
        /// <summary>
        /// Runs the given query on SQL Server and the "auditoria_activos" catalog query on MySQL
        /// with the same parameters. Each SQL Server row whose Linea_Articuloen_Recepcion and
        /// ID_Articulo equal those of any MySQL row gets an HTML check icon in its Registrado
        /// column. The marked table is returned in the GetDataTable shape. The status comes only
        /// from the SQL Server load.
        /// </summary>
        public Dictionary<string, object> Consultatablasreport(string query, JObject parametros)
        {
            ClassConnexionMSSQL conSql = new ClassConnexionMSSQL("");
            ClassGetCatalogos objGetCatalogos = new ClassGetCatalogos();
            //Variables para los catalogos v4 V4.4
            List<MySqlParameter> parametersv4 = new List<MySqlParameter>();
            // The same names and string values are added to both lists, so both queries must use
            // parameter names that exist in the JObject.
            List<SqlParameter> parametersv5 = new List<SqlParameter>();
            foreach (KeyValuePair<string, JToken> parametro in parametros)
            {
                parametersv4.Add(new MySqlParameter(parametro.Key, parametro.Value.ToString()));
            }
            foreach (KeyValuePair<string, JToken> parametro in parametros)
            {
                parametersv5.Add(new SqlParameter(parametro.Key, parametro.Value.ToString()));
            }
            SqlCommand cmdConsulta = new SqlCommand(query);
            string query2 = objGetCatalogos.Catalogos("auditoria_activos");
            MySqlCommand cmdConsultav4 = new MySqlCommand(query2);
            cmdConsultav4.Parameters.AddRange(parametersv4.ToArray());
            cmdConsulta.Parameters.AddRange(parametersv5.ToArray());
            DataTable dtData1 = new DataTable();
            DataTable dtData = new DataTable();
            // The report query runs on a separate ClassConnexionMSSQL created with an empty
            // string, while the catalog query uses this instance's MySQL loader.
            int result = conSql.CargaTabla(cmdConsulta, out dtData);
            int result2 = CargaTabla(cmdConsultav4, out dtData1);
            int status = 0;
            JArray datos = new JArray();
            // Both tables are turned into JArrays only to read the two key columns by name.
            // Json.NET keeps row order, so json_dtv5[i] matches dtData.Rows[i].
            var dtv4 = JsonConvert.SerializeObject(dtData1);
            var dtv5 = JsonConvert.SerializeObject(dtData);
            var json_dtv4 = JArray.FromObject(JsonConvert.DeserializeObject<JArray>(dtv4));
            var json_dtv5 = JArray.FromObject(JsonConvert.DeserializeObject<JArray>(dtv5));
            int lenghtv5 = json_dtv5.Count;
            int lenghtv4 = json_dtv4.Count;
            // Every SQL Server row is compared with every MySQL row, and both keys are compared as
            // strings. Example: a row with line "3" and article "A10" is marked if any MySQL row
            // has "3" and "A10"; a row with "3" and "A11" is left unchanged. A missing key column
            // makes the indexer return null, and ToString then throws.
            for (int i = 0; i < lenghtv5; i++)
            {
                string linea_v5 = json_dtv5[i]["Linea_Articuloen_Recepcion"].ToString();
                string articulo_v5 = json_dtv5[i]["ID_Articulo"].ToString();
                for (int j = 0; j < lenghtv4; j++)
                {
                    string linea_v4 = json_dtv4[j]["Linea_Articuloen_Recepcion"].ToString();
                    string articulo_v4 = json_dtv4[j]["ID_Articulo"].ToString();
                    if (linea_v5 == linea_v4 && articulo_v5 == articulo_v4)
                    {
                        // Writes into the DataTable itself, so the result must already contain a
                        // Registrado column that accepts a string. The icon markup is sent to the
                        // caller as cell text.
                        dtData.Rows[i]["Registrado"] = "<span class='glyphicon glyphicon-ok' aria-hidden='true'></span>";
                    }
                }
            }
            if (result == 1)
            {
                status = 1;
                Dictionary<string, object>[] encabezado = ClassMetodos.GetDataTable(dtData);
                datos = JArray.FromObject(encabezado);
            }
            else
            {
                status = 0;
                datos.Add(new JObject{
                    {"error", MensajeError}
                });
            }
            return new Dictionary<string, object>
            {
                { "status", status },
                { "info", datos[0] }
            };
        }

        //Metodo general que transforma Datatable a un arreglo de objetos
        public static Dictionary<string, object>[] Arreglo(DataTable dtDatos)
        {
            // Produces one dictionary per row in row order, keyed by column name. An empty table
            // gives an empty array, and a table with rows but no columns gives empty dictionaries.
            int columna = dtDatos.Columns.Count;
            int fila = dtDatos.Rows.Count;
            Dictionary<string, object>[] registros = new Dictionary<string, object>[fila];
            for (int i = 0; i < fila; i++)
            {
                registros[i] = new Dictionary<string, object>();
                for (int j = 0; j < columna; j++)
                {
                    registros[i].Add(dtDatos.Columns[j].ToString(), dtDatos.Rows[i][dtDatos.Columns[j].ToString()]);
                }
            }
            return registros;
        }

        /// <summary>
        /// Wraps the table in a one-element array holding "encabezado" (one {title, data, name}
        /// entry per column, all three set to the column name) and "contenido" (the rows as in
        /// Arreglo). Example: columns id and nombre with three rows give two header entries, such
        /// as {title:"id", data:"id", name:"id"}, and three row dictionaries.
        /// </summary>
        public static Dictionary<string, object>[] GetDataTable(DataTable dt)
        {
            int columna = dt.Columns.Count;
            int fila = dt.Rows.Count;
            Dictionary<string, object>[] master = new Dictionary<string, object>[1];
            Dictionary<string, object>[] encabezado = new Dictionary<string, object>[columna];
            Dictionary<string, object>[] registros = new Dictionary<string, object>[fila];
            for (int i = 0; i < columna; i++)
            {
                encabezado[i] = new Dictionary<string, object>();
                encabezado[i].Add("title", dt.Columns[i].ToString());
                encabezado[i].Add("data", dt.Columns[i].ToString());
                encabezado[i].Add("name", dt.Columns[i].ToString());
            }
            for (int j = 0; j < fila; j++)
            {
                registros[j] = new Dictionary<string, object>();
                for (int k = 0; k < columna; k++)
                {
                    registros[j].Add(dt.Columns[k].ToString(), dt.Rows[j][dt.Columns[k].ToString()]);
                }
            }
            master[0] = new Dictionary<string, object>();
            master[0].Add("encabezado", encabezado);
            master[0].Add("contenido", registros);
            return master;
        }
        public static bool IsRFC(string tsInputRFC)
        {
            // Anchored pattern: 3 or 4 characters from A–Z, Ñ or &, then six digits where the
            // third is 0–1 and the fifth is 0–3, then two uppercase letters or digits, then a
            // digit or A. Example: "ABC800101XY1" matches, while the lowercase "abc800101xy1" does
            // not, since only uppercase is allowed and no trimming is done.
            string ExpRegRFC = "^[A-ZÑ&]{3,4}[0-9]{2}[0-1][0-9][0-3][0-9][A-Z0-9][A-Z0-9][0-9A]$";
            Regex Reg = new Regex(ExpRegRFC);
            if (Reg.IsMatch(tsInputRFC))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Hashes the UTF-8 bytes of the input, so the same text always gives the same 40-character
        /// lowercase hex string. A null input fails in GetBytes.
        /// </summary>
        public static string SHA1HashStringForUTF8String(string s)
        {
            var bytes = Encoding.UTF8.GetBytes(s);
            var SHA1 = System.Security.Cryptography.SHA1.Create();
            var hashBytes = SHA1.ComputeHash(bytes);
            return HexStringFromBytes(hashBytes);
        }
        /// <summary>
        /// Writes two lowercase hex digits per byte, e.g. 10 gives "0a" and 255 gives "ff", so the
        /// output length is twice the byte count. An empty array gives "".
        /// </summary>
        public static string HexStringFromBytes(byte[] bytes)
        {
            var sb = new StringBuilder();
            foreach (var b in bytes)
            {
                var hex = b.ToString("x2");
                sb.Append(hex);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Reads the first 8 bytes of a new GUID as an Int64 in machine byte order. The result can
        /// be negative, and it differs between calls only as far as those bytes do.
        /// </summary>
        private long GenerateId()
        {
            var bytes = Guid.NewGuid().ToByteArray();
            return BitConverter.ToInt64(bytes, 0);
        }

        public string Enviacorreos_old(string mailcolaborador, string mensajebody, string tituloSubject, JArray copiacorreo)
        {
            // Uses a fixed host and port 587 with EnableSsl, instead of the static settings that
            // Enviacorreos reads.
            SmtpClient client = new SmtpClient("smtp.office365.com");
            
            client.UseDefaultCredentials = false;
            client.EnableSsl = true;
            client.Port = 587;

            client.Credentials = new NetworkCredential("sistemas@empresa.example", "<SMTP_PASSWORD_OLD>");

            MailMessage mail = new MailMessage();
            mail.From = new MailAddress("sistemas@empresa.example");

            // An invalid address makes To.Add or MailAddress throw here, before the try block, so
            // the exception reaches the caller.
            mail.To.Add(mailcolaborador);

            // Each copiacorreo entry is added as another direct recipient in To, not as a copy,
            // using the string form of the JToken.
            for (int i = 0; i < copiacorreo.Count; i++)
            {
                string correos1 = copiacorreo[i].ToString();
                mail.To.Add(correos1);
            }


            mail.IsBodyHtml = true;
            mail.Body = mensajebody;
            mail.Subject = tituloSubject;

            // Send failures are only written to the console, and the method returns "" whether or
            // not the mail went out, so callers cannot tell success from failure.
            try
            {
                client.Send(mail);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception caught in CreateBccTestMessage(): {0}",
                    ex.ToString());
            }
            return "";

         }

        /// <summary>
        /// Same message building as Enviacorreos_old, but the host, port and SSL flag come from the
        /// static fields. The using declarations dispose the client and the message when the method
        /// returns.
        /// </summary>
        public string Enviacorreos(string mailcolaborador, string mensajebody, string tituloSubject, JArray copiacorreo)
        {
            using SmtpClient client = new SmtpClient(ServidorCorreo);

            client.UseDefaultCredentials = false;
            client.EnableSsl = SslCorreo;
            // PuertoCorreo keeps its default of 0 unless it is assigned first, and SmtpClient
            // rejects a port of zero or less here with an exception.
            client.Port = PuertoCorreo;

            client.Credentials = new NetworkCredential("sistemas@empresa.example", "<SMTP_PASSWORD>");

            using MailMessage mail = new MailMessage();
            mail.From = new MailAddress("sistemas@empresa.example");

            // As in Enviacorreos_old, a malformed address throws before the try block, while only
            // exceptions from Send are caught and logged below.
            mail.To.Add(mailcolaborador);

            for (int i = 0; i < copiacorreo.Count; i++)
            {
                string correos1 = copiacorreo[i].ToString();
                mail.To.Add(correos1);
            }


            mail.IsBodyHtml = true;
            mail.Body = mensajebody;
            mail.Subject = tituloSubject;

            try
            {
                client.Send(mail);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception caught in CreateBccTestMessage(): {0}",
                    ex.ToString());
            }
            return "";

        }

    }
}
