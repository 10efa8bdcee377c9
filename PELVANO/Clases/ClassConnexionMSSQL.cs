/*
 * Runs a SqlCommand against SQL Server and fills a DataTable, reporting failure through a 0 return
 * value and MensajeError instead of by throwing.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace PELVANO.Clases
{
    /// <summary>
    /// Conexion a SQL Server (recepciones del ERP). "" toma la cadena configurada
    /// (ConnectionStrings:MSSQL).
    /// </summary>
    public class ClassConnexionMSSQL
    {
        /// <summary>
        /// Static and shared by all instances; it must be set before an instance is created with a
        /// null or empty string, or the connection has no string to open.
        /// </summary>
        public static string CadenaConexion;
        public string MensajeError = "";
        private readonly string cadena;

        public ClassConnexionMSSQL(string conexion)
        {
            cadena = string.IsNullOrEmpty(conexion) ? CadenaConexion : conexion;
        }

        /// <summary>
        /// Opens a fresh connection for each call, attaches it to comando and fills tabla, then
        /// disposes the connection before returning. tabla is always assigned a new DataTable, even
        /// on failure. MensajeError is written only on failure, so after a success it still holds
        /// any earlier message.
        /// </summary>
        public int CargaTabla(SqlCommand comando, out DataTable tabla)
        {
            tabla = new DataTable();
            try
            {
                using (SqlConnection con = new SqlConnection(cadena))
                {
                    con.Open();
                    comando.Connection = con;
                    using (SqlDataAdapter adaptador = new SqlDataAdapter(comando))
                    {
                        adaptador.Fill(tabla);
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                MensajeError = ex.Message;
                return 0;
            }
        }
    }
}
