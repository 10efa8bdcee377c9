/*
 * Provides the shared test host and its helpers. The constructor drops and recreates the MariaDB
 * test database from the schema and data scripts, starts a dotnet process for the ERP SQL Server
 * connection and an aiosmtpd process that writes each received mail into a temporary Maildir.
 * ConfigureWebHost points the app's connection strings and mail settings at these. The helpers log
 * in, post JSON, run parameterized SQL, add collaborators, read QR codes and wait for mail. One
 * instance serves the "App" collection and parallel runs are off, so tests use one database and
 * mail folder in turn.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PELVANO.Clases;
using Xunit;
using ZXing;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PELVANO.Tests
{
    /// <summary>
    /// La aplicacion contra una base MariaDB nueva (pelvano_pruebas) hecha con esquema.sql y
    /// datos.sql al iniciar la corrida.
    /// </summary>
    public class Fabrica : WebApplicationFactory<Program>
    {
        /// <summary>
        /// The constructor removes the exact substring "database=pelvano_pruebas;" to connect
        /// before the database exists, so that part must stay written exactly this way.
        /// </summary>
        public const string Cadena = "server=127.0.0.1;port=3306;database=pelvano_pruebas;user=pelvano;password=pelvano;CharSet=utf8mb4";
        /// <summary>
        /// The port here must match the argument given to the ERP process in the constructor.
        /// </summary>
        public const string CadenaMSSQL = "Server=127.0.0.1,14331;Database=PELVANO_Requisiciones;User Id=pelvano;Password=pelvano;Encrypt=False;";
        /// <summary>
        /// The GUID gives each run its own mail folder under the system temp path.
        /// </summary>
        public static readonly string Correos = Path.Combine(Path.GetTempPath(), "pelvano-correos-" + Guid.NewGuid().ToString("N"));
        private readonly Process erp;
        private readonly Process correo;

        public Fabrica()
        {
            string baseDatos = Path.Combine(Raiz(), "PELVANO", "BaseDatos");
            using (MySqlConnection con = new MySqlConnection(Cadena.Replace("database=pelvano_pruebas;", "")))
            {
                con.Open();
                // USE makes the schema and data scripts that follow on this connection run in the
                // new database. Each script runs as one multi-statement command.
                new MySqlCommand("DROP DATABASE IF EXISTS pelvano_pruebas; CREATE DATABASE pelvano_pruebas CHARACTER SET utf8mb4; USE pelvano_pruebas;", con).ExecuteNonQuery();
                new MySqlCommand(File.ReadAllText(Path.Combine(baseDatos, "esquema.sql")), con).ExecuteNonQuery();
                new MySqlCommand(File.ReadAllText(Path.Combine(baseDatos, "datos.sql")), con).ExecuteNonQuery();
            }
            //El sustituto del SQL Server del ERP (stubs/SqlServerStandIn), en un puerto de pruebas
            string sustituto = Path.Combine(Raiz(), "stubs", "SqlServerStandIn", "bin", "Debug", "net10.0", "SqlServerStandIn.dll");
            erp = Process.Start(new ProcessStartInfo("dotnet", "\"" + sustituto + "\" 14331") { RedirectStandardOutput = true });
            // Reading one line blocks until the process writes its first output, which serves as
            // the ready signal before the app connects.
            erp.StandardOutput.ReadLine();
            // The rest of the output is drained without waiting, so a full pipe can't stall the
            // process.
            erp.StandardOutput.BaseStream.CopyToAsync(Stream.Null);
            //El sustituto del servidor de correo (aiosmtpd de Debian) guarda cada correo en el Maildir Correos
            correo = Process.Start("/usr/bin/python3", "-m aiosmtpd -n -l 127.0.0.1:25251 -c aiosmtpd.handlers.Mailbox " + Correos);
            // Waits up to 50 × 100 ms, about 5 s, for the Maildir's new folder and goes on either
            // way.
            for (int i = 0; i < 50 && !Directory.Exists(Path.Combine(Correos, "new")); i++)
            {
                Thread.Sleep(100);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Both processes are killed without waiting for them to exit, then the mail folder is
            // removed.
            erp.Kill();
            correo.Kill();
            if (Directory.Exists(Correos))
            {
                Directory.Delete(Correos, true);
            }
            base.Dispose(disposing);
        }

        public static string Raiz()
        {
            DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
            // Walks up from the test output folder to the one holding PELVANO.sln. If no ancestor
            // has it, dir becomes null and the loop throws.
            while (!File.Exists(Path.Combine(dir.FullName, "PELVANO.sln")))
            {
                dir = dir.Parent;
            }
            return dir.FullName;
        }

        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            // In-memory values added here take precedence over the app's own settings with the
            // same keys.
            builder.ConfigureAppConfiguration((contexto, config) =>
                config.AddInMemoryCollection(new Dictionary<string, string> { ["ConnectionStrings:MySQL"] = Cadena, ["ConnectionStrings:MSSQL"] = CadenaMSSQL,
                    ["Correo:Servidor"] = "127.0.0.1", ["Correo:Puerto"] = "25251", ["Correo:Ssl"] = "false" }));
        }

        //Cliente con cookies que entra por /Login/Access con la contraseña cifrada como la pagina
        public async Task<HttpClient> Entrar(string usuario = "1000", string password = "admin123")
        {
            HttpClient cliente = CreateClient();
            // Encrypts the password with Encrypt.EncryptString and Encrypt.Token(). Login must
            // answer status 1, or the test fails here.
            JToken respuesta = await Post(cliente, "/Login/Access", new { usuario, password = Encrypt.EncryptString(password, Encrypt.Token()) });
            Assert.Equal(1, (int)respuesta["status"]);
            return cliente;
        }

        public static async Task<JToken> Post(HttpClient cliente, string url, object datos)
        {
            HttpResponseMessage respuesta = await cliente.PostAsync(url, new StringContent(JsonConvert.SerializeObject(datos), Encoding.UTF8, "application/json"));
            string texto = await respuesta.Content.ReadAsStringAsync();
            // A non-success HTTP status fails the test with the response body as its message. A
            // success body must be JSON, or the parse throws.
            Assert.True(respuesta.IsSuccessStatusCode, texto);
            return JToken.Parse(texto);
        }

        //SQL de preparacion y revision, con sus valores como parametros
        public static DataTable Sql(string sql, params object[] valores)
        {
            MySqlCommand comando = new MySqlCommand(sql);
            for (int i = 0; i < valores.Length; i++)
            {
                // Values bind as @p0, @p1… in order, and the SQL may use one name twice, as
                // Colaborador does with @p0.
                comando.Parameters.AddWithValue("@p" + i, valores[i]);
            }
            ClassConnexionMySQL conexion = new ClassConnexionMySQL(Cadena);
            // Any CargaTabla result other than 1 fails the test with the connection's
            // MensajeError.
            Assert.True(conexion.CargaTabla(comando, out DataTable tabla) == 1, conexion.MensajeError);
            return tabla;
        }

        //Colaborador con su perfil; regresa persona_id
        public static int Colaborador(int clave, string password, int perfil, int departamento = 0, int jefe = 0)
        {
            // The clave fills both nombre and clave_interna. The password is stored as a BCrypt
            // hash with revision 2b, and departamento and jefe default to 0.
            int id = Convert.ToInt32(Valor("INSERT INTO persona (paterno,materno,nombre,clave_interna,password,email,departamento_id,jefe_id) VALUES ('Prueba','Colaborador',@p0,@p0,@p1,'colaborador@empresa.example',@p2,@p3); SELECT LAST_INSERT_ID()",
                clave, BCrypt.Net.BCrypt.HashPassword(password, BCrypt.Net.SaltRevision.Revision2B), departamento, jefe));
            // Links the new persona to the profile; the method returns the persona_id, not the
            // clave.
            Sql("INSERT INTO usuariosperfiles (idUsuarios,idPerfiles) VALUES (@p0,@p1)", id, perfil);
            return id;
        }

        //Texto del codigo QR de un PNG
        public static string LeerQR(string ruta)
        {
            using (Bitmap imagen = new Bitmap(ruta))
            {
                // Format32bppArgb lays pixels out as B, G, R, A bytes on little-endian machines,
                // which is why the luminance source is told BGRA32.
                BitmapData bits = imagen.LockBits(new Rectangle(0, 0, imagen.Width, imagen.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                byte[] pixeles = new byte[bits.Stride * imagen.Height];
                Marshal.Copy(bits.Scan0, pixeles, 0, pixeles.Length);
                imagen.UnlockBits(bits);
                // Decode returns null when no code is found, and the null-conditional passes that
                // null back to the caller.
                return new BarcodeReaderGeneric().Decode(new RGBLuminanceSource(pixeles, imagen.Width, imagen.Height, RGBLuminanceSource.BitmapFormat.BGRA32))?.Text;
            }
        }

        //Texto del correo recibido con ese asunto, esperando unos segundos; null si no llega
        public static async Task<string> Correo(string asunto)
        {
            // Up to 50 passes, with the 100 ms delay placed in the loop's iterator so it runs
            // after each empty pass: about 5 s in all.
            for (int i = 0; i < 50; i++, await Task.Delay(100))
            {
                foreach (string archivo in Directory.GetFiles(Path.Combine(Correos, "new")))
                {
                    string texto = File.ReadAllText(archivo);
                    // Requires the exact subject followed by a newline, so a subject that only
                    // starts with asunto doesn't match.
                    if (texto.Contains("Subject: " + asunto + "\n"))
                    {
                        return texto;
                    }
                }
            }
            return null;
        }

        public static object Valor(string sql, params object[] valores)
        {
            // First column of the first row; throws when the query returns no rows, and returns
            // DBNull for a NULL value.
            return Sql(sql, valores).Rows[0][0];
        }
    }

    /// <summary>
    /// Binds the name "App" used by the test classes to one Fabrica, created once and disposed
    /// after the last test.
    /// </summary>
    [CollectionDefinition("App")]
    public class ColeccionApp : ICollectionFixture<Fabrica>
    {
    }
}
