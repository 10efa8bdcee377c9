// Stand-in for the ERP's SQL Server, where the web app reads the goods receptions
// (DYNAMICS.xxx.DBO.PELVANO_Requisiciones behind a linked server). No real SQL Server can run
// on this machine, so this small program listens on 127.0.0.1 and speaks just enough TDS for
// System.Data.SqlClient with Encrypt=False: PRELOGIN, LOGIN7, SQL batches and RPC
// sp_executesql with NVARCHAR parameters. Each statement runs for real on an in-memory SQLite
// database loaded from recepciones.csv, after rewriting the few T-SQL forms the app uses.
// Start: dotnet run --project stubs/SqlServerStandIn -- [port, 1433] [data file]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public static class Program
    {
        // SQL_Latin1_General_CP1_CI_AS: LCID 0x0409, case-insensitive, sort id 52.
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        static readonly string[] FormatosFecha = { "yyyy-MM-dd", "yyyyMMdd", "yyyy/MM/dd", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm:ss.fff", "yyyy-MM-ddTHH:mm:ss" };
        const string Servidor = "PELVANO-ERP";
        static SqliteConnection db;
        static readonly object bloqueo = new object();

        public static void Main(string[] args)
        {
            int puerto = args.Length > 0 ? int.Parse(args[0]) : 1433;
            string archivo = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "recepciones.csv");
            db = new SqliteConnection("Data Source=:memory:");
            db.Open();
            // Date columns compare as dates, as SQL Server converts a string to datetime.
            db.CreateCollation("FECHA", (a, b) => string.CompareOrdinal(NormalizaFecha(a), NormalizaFecha(b)));
            int filas = CargaDatos(archivo);
            TcpListener escucha = new TcpListener(IPAddress.Loopback, puerto);
            escucha.Start();
            Console.WriteLine($"SQL Server stand-in on 127.0.0.1:{puerto}, {filas} rows of PELVANO_Requisiciones from {archivo}");
            while (true)
            {
                TcpClient cliente = escucha.AcceptTcpClient();
                Task.Run(() => Atiende(cliente));
            }
        }

        // Loads the data file: "#" lines are comments, then a header with the column names and one line per row (no commas in values).
        static int CargaDatos(string archivo)
        {
            string[] lineas = File.ReadAllLines(archivo, Encoding.UTF8).Where(l => l.Trim() != "" && !l.StartsWith("#")).ToArray();
            string[] columnas = lineas[0].Split(',').Select(c => c.Trim()).ToArray();
            SqliteCommand crear = db.CreateCommand();
            crear.CommandText = "create table PELVANO_Requisiciones (" +
                string.Join(", ", columnas.Select(c => $"\"{c}\" TEXT" + (c.StartsWith("Fecha") ? " COLLATE FECHA" : ""))) + ")";
            crear.ExecuteNonQuery();
            for (int i = 1; i < lineas.Length; i++)
            {
                string[] valores = lineas[i].Split(',');
                SqliteCommand insertar = db.CreateCommand();
                insertar.CommandText = "insert into PELVANO_Requisiciones values (" + string.Join(", ", columnas.Select((c, j) => "$p" + j)) + ")";
                for (int j = 0; j < columnas.Length; j++)
                {
                    insertar.Parameters.AddWithValue("$p" + j, j < valores.Length && valores[j].Trim() != "" ? valores[j].Trim() : (object)DBNull.Value);
                }
                insertar.ExecuteNonQuery();
            }
            return lineas.Length - 1;
        }

        static string NormalizaFecha(string valor)
        {
            DateTime fecha;
            if (!DateTime.TryParseExact(valor.Trim(), FormatosFecha, CultureInfo.InvariantCulture, DateTimeStyles.None, out fecha))
            {
                return valor;
            }
            return fecha.TimeOfDay == TimeSpan.Zero ? fecha.ToString("yyyy-MM-dd") : fecha.ToString("yyyy-MM-dd HH:mm:ss.fff");
        }

        // One TDS connection: read a message, answer it, until the client closes.
        static void Atiende(TcpClient cliente)
        {
            int tamPaquete = 4096;
            try
            {
                using (cliente)
                using (NetworkStream red = cliente.GetStream())
                {
                    while (true)
                    {
                        byte tipo, estado;
                        byte[] mensaje = LeeMensaje(red, out tipo, out estado);
                        if (mensaje == null)
                        {
                            return;
                        }
                        MemoryStream salida = new MemoryStream();
                        BinaryWriter w = new BinaryWriter(salida);
                        if ((estado & 0x18) != 0)
                        {
                            // Reset connection (pooled connection reused): nothing kept per session; acknowledge it.
                            EnvChange(w, 18, new byte[] { 0 }, new byte[] { 0 });
                        }
                        switch (tipo)
                        {
                            case 0x12:
                                Prelogin(w);
                                break;
                            case 0x10:
                                tamPaquete = Login(w, mensaje);
                                break;
                            case 0x01:
                                int cabeceras = BitConverter.ToInt32(mensaje, 0);
                                Ejecuta(w, Encoding.Unicode.GetString(mensaje, cabeceras, mensaje.Length - cabeceras), new List<KeyValuePair<string, string>>(), false);
                                break;
                            case 0x03:
                                Rpc(w, mensaje);
                                break;
                            case 0x06:
                                // Attention: the answer was already sent whole; acknowledge the cancel.
                                Done(w, 0xFD, 0x0020, 0);
                                break;
                            default:
                                Error(w, $"Tipo de mensaje TDS no soportado: 0x{tipo:X2}", "");
                                Done(w, 0xFD, 0x0002, 0);
                                break;
                        }
                        Envia(red, salida.ToArray(), tamPaquete);
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (Exception e)
            {
                Console.WriteLine("Conexión cerrada por error: " + e.Message);
            }
        }

        // Reassembles a message from its packets (8-byte header; status bit 0x01 marks the last one).
        static byte[] LeeMensaje(NetworkStream red, out byte tipo, out byte estado)
        {
            tipo = 0;
            estado = 0;
            MemoryStream mensaje = new MemoryStream();
            byte[] cabecera = new byte[8];
            while (true)
            {
                if (red.ReadAtLeast(cabecera, 8, false) < 8)
                {
                    return null;
                }
                tipo = cabecera[0];
                estado |= cabecera[1];
                byte[] datos = new byte[((cabecera[2] << 8) | cabecera[3]) - 8];
                red.ReadExactly(datos);
                mensaje.Write(datos);
                if ((cabecera[1] & 0x01) != 0)
                {
                    return mensaje.ToArray();
                }
            }
        }

        // Splits the answer into tabular-result packets (type 0x04) of the negotiated size.
        static void Envia(NetworkStream red, byte[] datos, int tamPaquete)
        {
            int cabida = tamPaquete - 8, pos = 0, id = 1;
            do
            {
                int n = Math.Min(cabida, datos.Length - pos);
                bool ultimo = pos + n >= datos.Length;
                // Every packet carries the same SPID, whereas SQL Server gives each connection its
                // own session id.
                red.Write(new byte[] { 0x04, (byte)(ultimo ? 0x01 : 0x00), (byte)((n + 8) >> 8), (byte)(n + 8), 0x00, 0x33, (byte)id++, 0x00 });
                red.Write(datos, pos, n);
                pos += n;
            }
            while (pos < datos.Length);
        }

        // PRELOGIN answer: VERSION, ENCRYPTION = not supported, INSTOPT, MARS off, terminator.
        static void Prelogin(BinaryWriter w)
        {
            byte[] opciones = { 0x00, 0x01, 0x02, 0x04 };
            byte[][] valores = { new byte[] { 16, 0, 0x03, 0xE8, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0x00 }, new byte[] { 0x00 } };
            int desplazamiento = opciones.Length * 5 + 1;
            for (int i = 0; i < opciones.Length; i++)
            {
                w.Write(opciones[i]);
                w.Write(new byte[] { (byte)(desplazamiento >> 8), (byte)desplazamiento, 0, (byte)valores[i].Length });
                desplazamiento += valores[i].Length;
            }
            w.Write((byte)0xFF);
            foreach (byte[] valor in valores)
            {
                w.Write(valor);
            }
        }

        // LOGIN7: any user and password are accepted; answers the database, collation, LOGINACK and packet size.
        static int Login(BinaryWriter w, byte[] login)
        {
            int tamPaquete = (int)BitConverter.ToUInt32(login, 8);
            tamPaquete = tamPaquete == 0 ? 4096 : Math.Clamp(tamPaquete, 512, 32767);
            string baseDatos = Encoding.Unicode.GetString(login, BitConverter.ToUInt16(login, 68), BitConverter.ToUInt16(login, 70) * 2);
            EnvChange(w, 1, BVarChar(baseDatos == "" ? "master" : baseDatos), BVarChar("master"));
            EnvChange(w, 7, new byte[] { 5 }.Concat(Collation).ToArray(), new byte[] { 0 });
            byte[] nombre = BVarChar("SqlServerStandIn");
            w.Write((byte)0xAD);
            w.Write((ushort)(1 + 4 + nombre.Length + 4));
            w.Write((byte)0x01);
            w.Write(new byte[] { login[7], login[6], login[5], login[4] });
            w.Write(nombre);
            w.Write(new byte[] { 16, 0, 0x03, 0xE8 });
            EnvChange(w, 4, BVarChar(tamPaquete.ToString()), BVarChar("4096"));
            Done(w, 0xFD, 0x0000, 0);
            return tamPaquete;
        }

        // RPC: sp_executesql (ProcID 10) with the statement, the declaration and the named values.
        static void Rpc(BinaryWriter w, byte[] m)
        {
            int pos = BitConverter.ToInt32(m, 0);
            ushort largoNombre = BitConverter.ToUInt16(m, pos);
            pos += 2;
            string procedimiento;
            if (largoNombre == 0xFFFF)
            {
                ushort id = BitConverter.ToUInt16(m, pos);
                procedimiento = id == 10 ? "sp_executesql" : "ProcID " + id;
                pos += 2;
            }
            else
            {
                procedimiento = Encoding.Unicode.GetString(m, pos, largoNombre * 2);
                pos += largoNombre * 2;
            }
            pos += 2;
            List<KeyValuePair<string, string>> parametros = new List<KeyValuePair<string, string>>();
            try
            {
                while (pos < m.Length && m[pos] != 0x80 && m[pos] != 0xFF)
                {
                    string nombre = Encoding.Unicode.GetString(m, pos + 1, m[pos] * 2);
                    pos += 1 + m[pos] * 2 + 1;
                    parametros.Add(new KeyValuePair<string, string>(nombre, LeeValor(m, ref pos)));
                }
            }
            catch (NotSupportedException e)
            {
                Error(w, e.Message, procedimiento);
                Done(w, 0xFE, 0x0002, 0);
                return;
            }
            // Only sp_executesql with at least one parameter is run; any other procedure gets an
            // error here, whereas SQL Server would execute it.
            if (!procedimiento.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || parametros.Count == 0)
            {
                Error(w, $"Procedimiento no soportado por el stand-in: {procedimiento}", procedimiento);
                Done(w, 0xFE, 0x0002, 0);
                return;
            }
            // The declaration, the second value, is skipped, so every value binds to SQLite as
            // text or null, unlike SQL Server, which converts each one to its declared type.
            Ejecuta(w, parametros[0].Value, parametros.Skip(2).ToList(), true);
        }

        // A parameter value: NVARCHAR (2-byte length, or PLP chunks when its max length is 0xFFFF) or NTEXT.
        static string LeeValor(byte[] m, ref int pos)
        {
            byte tipo = m[pos++];
            if (tipo == 0xE7)
            {
                ushort maximo = BitConverter.ToUInt16(m, pos);
                pos += 2 + 5;
                if (maximo != 0xFFFF)
                {
                    ushort largo = BitConverter.ToUInt16(m, pos);
                    pos += 2;
                    if (largo == 0xFFFF)
                    {
                        return null;
                    }
                    pos += largo;
                    return Encoding.Unicode.GetString(m, pos - largo, largo);
                }
                ulong total = BitConverter.ToUInt64(m, pos);
                pos += 8;
                if (total == ulong.MaxValue)
                {
                    return null;
                }
                MemoryStream valor = new MemoryStream();
                for (int trozo = BitConverter.ToInt32(m, pos); trozo > 0; trozo = BitConverter.ToInt32(m, pos))
                {
                    valor.Write(m, pos + 4, trozo);
                    pos += 4 + trozo;
                }
                pos += 4;
                return Encoding.Unicode.GetString(valor.ToArray());
            }
            if (tipo == 0x63)
            {
                pos += 4 + 5;
                int largo = BitConverter.ToInt32(m, pos);
                pos += 4;
                if (largo == -1)
                {
                    return null;
                }
                pos += largo;
                return Encoding.Unicode.GetString(m, pos - largo, largo);
            }
            // Any other parameter type, such as int or datetime, ends the call with an error,
            // while SQL Server accepts them.
            throw new NotSupportedException($"Tipo de parámetro no soportado por el stand-in: 0x{tipo:X2}");
        }

        // Runs the statement on SQLite; every result set goes out as NVARCHAR columns.
        static void Ejecuta(BinaryWriter w, string sql, List<KeyValuePair<string, string>> parametros, bool rpc)
        {
            byte fin = rpc ? (byte)0xFF : (byte)0xFD;
            bool error = false;
            if (sql.Trim() != "")
            {
                // All connections share one in-memory database and run one statement at a time
                // under this lock, while SQL Server runs sessions concurrently.
                lock (bloqueo)
                {
                    try
                    {
                        using (SqliteCommand cmd = db.CreateCommand())
                        {
                            cmd.CommandText = Traduce(sql);
                            foreach (KeyValuePair<string, string> p in parametros)
                            {
                                cmd.Parameters.AddWithValue(p.Key.StartsWith("@") ? p.Key : "@" + p.Key, (object)p.Value ?? DBNull.Value);
                            }
                            using (SqliteDataReader lector = cmd.ExecuteReader())
                            {
                                bool hubo = false;
                                do
                                {
                                    if (lector.FieldCount == 0)
                                    {
                                        continue;
                                    }
                                    hubo = true;
                                    ColMetadata(w, lector);
                                    long filas = 0;
                                    for (; lector.Read(); filas++)
                                    {
                                        w.Write((byte)0xD1);
                                        for (int i = 0; i < lector.FieldCount; i++)
                                        {
                                            if (lector.IsDBNull(i))
                                            {
                                                w.Write((ushort)0xFFFF);
                                                continue;
                                            }
                                            byte[] valor = Encoding.Unicode.GetBytes(Convert.ToString(lector.GetValue(i), CultureInfo.InvariantCulture));
                                            w.Write((ushort)valor.Length);
                                            w.Write(valor);
                                        }
                                    }
                                    Done(w, fin, 0x0011, filas);
                                }
                                while (lector.NextResult());
                                if (!hubo)
                                {
                                    Done(w, fin, 0x0011, Math.Max(lector.RecordsAffected, 0));
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Error: " + e.Message + " | " + sql);
                        Error(w, e.Message, rpc ? "sp_executesql" : "");
                        error = true;
                    }
                }
            }
            if (rpc)
            {
                w.Write((byte)0x79);
                w.Write(0);
                Done(w, 0xFE, (ushort)(error ? 0x0002 : 0x0000), 0);
            }
            else
            {
                Done(w, 0xFD, (ushort)(error ? 0x0002 : 0x0000), 0);
            }
        }

        // T-SQL -> SQLite, outside string literals: four-part name, [name], convert(varchar, x, 112).
        static string Traduce(string sql)
        {
            return Regex.Replace(sql, @"'(?:[^']|'')*'|[^']+", m => m.Value[0] == '\'' ? m.Value : TraduceTrozo(m.Value));
        }

        static string TraduceTrozo(string s)
        {
            s = Regex.Replace(s, @"(?<![\w.\]])(?:\[?\w+\]?\.)*\[?dbo\]?\.", "", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"\[([^\]]*)\]", "\"$1\"");
            return Regex.Replace(s, @"convert\s*\(\s*n?varchar\s*(?:\(\s*\d+\s*\))?\s*,\s*([^,()]+?)\s*,\s*112\s*\)", "strftime('%Y%m%d', $1)", RegexOptions.IgnoreCase);
        }

        // COLMETADATA: every column NVARCHAR(4000), nullable, with the collation.
        static void ColMetadata(BinaryWriter w, SqliteDataReader lector)
        {
            w.Write((byte)0x81);
            w.Write((ushort)lector.FieldCount);
            for (int i = 0; i < lector.FieldCount; i++)
            {
                w.Write(0);
                w.Write((ushort)0x0001);
                w.Write((byte)0xE7);
                w.Write((ushort)8000);
                w.Write(Collation);
                w.Write(BVarChar(lector.GetName(i)));
            }
        }

        // DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF); status 0x01 more, 0x02 error, 0x10 count, 0x20 attention.
        static void Done(BinaryWriter w, byte token, ushort estado, long filas)
        {
            w.Write(token);
            w.Write(estado);
            w.Write((ushort)0x00C1);
            w.Write(filas);
        }

        static void Error(BinaryWriter w, string mensaje, string procedimiento)
        {
            byte[] texto = Encoding.Unicode.GetBytes(mensaje);
            byte[] servidor = BVarChar(Servidor), proc = BVarChar(procedimiento);
            w.Write((byte)0xAA);
            w.Write((ushort)(4 + 1 + 1 + 2 + texto.Length + servidor.Length + proc.Length + 4));
            // Every error goes out as number 50000, state 1 and severity 16, where SQL Server
            // reports the number and severity of the actual error.
            w.Write(50000);
            w.Write((byte)1);
            w.Write((byte)16);
            w.Write((ushort)mensaje.Length);
            w.Write(texto);
            w.Write(servidor);
            w.Write(proc);
            w.Write(1);
        }

        static void EnvChange(BinaryWriter w, byte tipo, byte[] nuevo, byte[] anterior)
        {
            w.Write((byte)0xE3);
            w.Write((ushort)(1 + nuevo.Length + anterior.Length));
            w.Write(tipo);
            w.Write(nuevo);
            w.Write(anterior);
        }

        static byte[] BVarChar(string texto)
        {
            return new byte[] { (byte)texto.Length }.Concat(Encoding.Unicode.GetBytes(texto)).ToArray();
        }
    }
}
