/*
 * Loads MySQL query results into DataTables and queues MySQL commands that Ejecutar runs together
 * in one transaction. CargaComando only adds to the queue; nothing reaches the database until
 * Ejecutar, which commits all the commands or rolls them all back and then empties the queue in
 * either case. CargaTablamssql passes a SqlCommand to ClassConnexionMSSQL, which uses its own
 * configured string, and copies that class's error message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;

namespace PELVANO.Clases
{
    /// <summary>
    /// Conexion a MySQL. "" toma la cadena configurada (ConnectionStrings:MySQL). Los metodos
    /// regresan 1 cuando el comando corrio y 0 con MensajeError cuando fallo.
    /// </summary>
    public class ClassConnexionMySQL
    {
        public static string CadenaConexion;
        public string MensajeError = "";
        private readonly string cadena;
        /// <summary>
        /// Pending commands, kept and run in the order CargaComando received them.
        /// </summary>
        private readonly List<MySqlCommand> comandos = new List<MySqlCommand>();

        public ClassConnexionMySQL(string conexion)
        {
            cadena = string.IsNullOrEmpty(conexion) ? CadenaConexion : conexion;
        }

        /// <summary>
        /// Same contract as the SQL Server version: a new table is always assigned, the result is 1
        /// on success, and any exception gives 0 with MensajeError set.
        /// </summary>
        public int CargaTabla(MySqlCommand comando, out DataTable tabla)
        {
            tabla = new DataTable();
            try
            {
                using (MySqlConnection con = new MySqlConnection(cadena))
                {
                    con.Open();
                    comando.Connection = con;
                    using (MySqlDataAdapter adaptador = new MySqlDataAdapter(comando))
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

        /// <summary>
        /// The MySQL string in cadena plays no part here; the connection uses
        /// ClassConnexionMSSQL.CadenaConexion.
        /// </summary>
        public int CargaTablamssql(SqlCommand comando, out DataTable tabla)
        {
            ClassConnexionMSSQL conexion = new ClassConnexionMSSQL("");
            int resultado = conexion.CargaTabla(comando, out tabla);
            MensajeError = conexion.MensajeError;
            return resultado;
        }

        //Agrega un comando a la cola que corre Ejecutar en una sola transaccion
        public void CargaComando(MySqlCommand comando)
        {
            comandos.Add(comando);
        }

        /// <summary>
        /// An empty queue still opens a connection and commits an empty transaction, returning 1.
        /// If Open fails, transaccion is still null, so no rollback is attempted. If any command
        /// fails, every earlier command in the batch is rolled back.
        /// </summary>
        public int Ejecutar()
        {
            using (MySqlConnection con = new MySqlConnection(cadena))
            {
                MySqlTransaction transaccion = null;
                try
                {
                    con.Open();
                    transaccion = con.BeginTransaction();
                    foreach (MySqlCommand comando in comandos)
                    {
                        comando.Connection = con;
                        comando.Transaction = transaccion;
                        comando.ExecuteNonQuery();
                    }
                    transaccion.Commit();
                    return 1;
                }
                catch (Exception ex)
                {
                    MensajeError = ex.Message;
                    if (transaccion != null)
                    {
                        transaccion.Rollback();
                    }
                    return 0;
                }
                finally
                {
                    // The queue is cleared after success and after failure alike, so a retry must
                    // queue its commands again.
                    comandos.Clear();
                }
            }
        }
    }
}
