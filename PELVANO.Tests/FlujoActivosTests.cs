/*
 * Tests the asset workflow through /catalogos/Edit and /catalogos/Editbajas. Each test builds a
 * collaborator with its own area, department, branch and location, then inserts assets with a
 * chosen owner, assignee and status. It posts the edits each page sends and checks the asset row
 * with Estado and the newest history row with Historial. The sequences cover accepting or
 * rejecting an assignment, transfers, reassigning rejected assets, and disposals with an uploaded
 * document. Each test uses a distinct clave, because the database is shared across the run.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PELVANO.Clases;
using Xunit;

namespace PELVANO.Tests
{
    [Collection("App")]
    public class FlujoActivosTests
    {
        private readonly Fabrica fabrica;

        public FlujoActivosTests(Fabrica fabrica)
        {
            this.fabrica = fabrica;
        }

        private static int Id(string sql, params object[] valores)
        {
            // LAST_INSERT_ID runs in the same command, so it returns the key of the row the given
            // INSERT just made.
            return Convert.ToInt32(Fabrica.Valor(sql + "; SELECT LAST_INSERT_ID()", valores));
        }

        //Colaborador (perfil 1, jefe el administrador) en un area que dirige el administrador (1000)
        private static int Colaborador(int clave)
        {
            // Every call makes its own area, department, branch and location, so tests don't share
            // them.
            int area = Id("INSERT INTO area (nombre,id_director) VALUES ('Area flujo',1000)");
            int departamento = Id("INSERT INTO departamento (area_id,nombre) VALUES (@p0,'Depto flujo')", area);
            int sucursal = Id("INSERT INTO sucursales (nombre) VALUES ('Sucursal flujo')");
            int locacion = Id("INSERT INTO departamentosxlocacion (id_sucursal,id_departamento,id_resposable) VALUES (@p0,@p1,1000)", sucursal, departamento);
            // The location code is "U" plus the clave, the same code Activo writes into AdDiv for
            // an owner with that clave.
            Fabrica.Sql("INSERT INTO ubicacion_activos (AdDiv,AdDivDsc) VALUES (@p0,'Oficina flujo')", "U" + clave);
            // Profile 1 and jefe_id 1; the departamento_id stored is the departamentosxlocacion
            // key made above. Returns the persona_id.
            return Fabrica.Colaborador(clave, "clave" + clave, 1, locacion, 1);
        }

        private static string Activo(int duenio, int asignado, int status)
        {
            // Each call adds another categoria row named Computo.
            int categoria = Id("INSERT INTO categoria (nombre) VALUES ('Computo')");
            // The asset code is "AF", the owner, "-" and the status, e.g. Activo(1000, 6001, 1)
            // gives "AF1000-1". Two assets with the same owner and status share a code.
            return Id("INSERT INTO activos_base (activo,descripcion,id_clave_interna_alta,id_clave_interna,id_clave_interna_asignado,id_categoria,status,AdDiv) VALUES (CONCAT('AF',@p0,'-',@p3),'Laptop',@p0,@p0,@p1,@p2,@p3,CONCAT('U',@p0))",
                duenio, asignado, categoria, status).ToString();
        }

        private static DataRow Estado(string activo)
        {
            // Callers compare these fields as boxed objects, so status and the claves must read
            // back as int and AdDiv as string.
            return Fabrica.Sql("SELECT status,id_clave_interna,id_clave_interna_asignado,AdDiv FROM activos_base WHERE id=@p0", activo).Rows[0];
        }

        //Ultimo renglon del historial: status, id_empleado, id_empleado_destino
        private static int[] Historial(string activo)
        {
            // Highest id first gives the newest history row. Rows[0] throws if the asset has no
            // history yet.
            DataRow fila = Fabrica.Sql("SELECT status,id_empleado,id_empleado_destino FROM hitorial_activos_status_emp WHERE id_activo=@p0 ORDER BY id DESC LIMIT 1", activo).Rows[0];
            return new[] { Convert.ToInt32(fila[0]), Convert.ToInt32(fila[1]), Convert.ToInt32(fila[2]) };
        }

        private static async Task Editar(HttpClient cliente, object datos, string url = "/catalogos/Edit")
        {
            JToken respuesta = await Fabrica.Post(cliente, url, datos);
            // Every workflow step must answer with the update message, whichever URL is used.
            Assert.Equal("Se Actualizo Correctamente", (string)respuesta["msg"]);
        }

        [Fact]
        public async Task Asignado_se_acepta_con_ubicacion_o_se_rechaza_y_Ver_muestra_el_historial()
        {
            // persona is the persona_id the history stores, while 6001 is the login clave.
            int persona = Colaborador(6001);
            string aceptado = Activo(1000, 6001, 1), rechazado = Activo(1000, 6001, 1);
            HttpClient colaborador = await fabrica.Entrar("6001", "clave6001");

            // Accepting sends autorizador 2 and a real location code. The rejection that follows
            // sends autorizador 3 and "-0" as ubicacion.
            await Editar(colaborador, new { catalogo = "activosasignados", recurso = "22", id = aceptado, autorizador = "2", ubicacion = "U6001", comentario = "Recibido en oficina" });
            await Editar(colaborador, new { catalogo = "actasignadorechazo", recurso = "22", id = rechazado, autorizador = "3", ubicacion = "-0", comentario = "No es mio" });
            string ver = await colaborador.GetStringAsync("/Catalogos/Ver/Activo/" + aceptado);

            // The accepted asset ends at status 2, owned by 6001 and located at U6001. Each Estado
            // call runs its own query.
            Assert.Equal(new object[] { 2, 6001, "U6001" }, new[] { Estado(aceptado)["status"], Estado(aceptado)["id_clave_interna"], Estado(aceptado)["AdDiv"] });
            Assert.Equal(new[] { 2, persona, 1 }, Historial(aceptado));
            // The accepting step must also store the location code on its history row.
            Assert.Equal("U6001", Fabrica.Valor("SELECT AdDiv FROM hitorial_activos_status_emp WHERE id_activo=@p0", aceptado));
            Assert.Equal(3, Estado(rechazado)["status"]);
            Assert.Equal(new[] { 3, persona, 1 }, Historial(rechazado));
            // The Ver page must show the asset code, "AF1000-1" from owner 1000 and status 1, and
            // the comment sent when accepting.
            Assert.Contains("AF1000-1", ver);
            Assert.Contains("Recibido en oficina", ver);
        }

        [Fact]
        public async Task Transferencia_se_rechaza_se_reenvia_y_se_acepta()
        {
            int persona = Colaborador(6002);
            string activo = Activo(6002, 6002, 2);
            HttpClient colaborador = await fabrica.Entrar("6002", "clave6002");
            HttpClient admin = await fabrica.Entrar();

            // Transferring with status 4 sets the assignee to 1000, and the history records the
            // collaborator as sender and 1 as destination.
            await Editar(colaborador, new { catalogo = "activotransferencia", recurso = "21", id = activo, colaborador = "1000", status = "4", comentario = "Te lo paso" });
            Assert.Equal(new object[] { 4, 1000 }, new[] { Estado(activo)["status"], Estado(activo)["id_clave_interna_asignado"] });
            Assert.Equal(new[] { 4, persona, 1 }, Historial(activo));

            // The receiver's rejection sets status 5, and its history row swaps the parties: 1 as
            // employee and persona as destination.
            await Editar(admin, new { catalogo = "actasignadorechazo", recurso = "23", id = activo, autorizador = "5", ubicacion = "-0", comentario = "No lo necesito" });
            Assert.Equal(5, Estado(activo)["status"]);
            Assert.Equal(new[] { 5, 1, persona }, Historial(activo));

            // The resend is posted from the resource-24 page and acceptance from the resource-23
            // page. Ownership then moves to 1000.
            await Editar(colaborador, new { catalogo = "activotransferencia", recurso = "24", id = activo, colaborador = "1000", status = "4", comentario = "Otra vez" });
            await Editar(admin, new { catalogo = "activosasignados", recurso = "23", id = activo, autorizador = "2", ubicacion = "U6002", comentario = "Aceptado" });

            Assert.Equal(new object[] { 2, 1000 }, new[] { Estado(activo)["status"], Estado(activo)["id_clave_interna"] });
            Assert.Equal(new[] { 2, 1, persona }, Historial(activo));
        }

        [Fact]
        public async Task Transferencia_rechazada_se_cancela()
        {
            int persona = Colaborador(6003);
            // Starts at status 5, assigned to 1000, the state a rejected transfer reached in the
            // previous test. Cancelling returns it to status 2 and records history status 11.
            string activo = Activo(6003, 1000, 5);
            HttpClient colaborador = await fabrica.Entrar("6003", "clave6003");

            await Editar(colaborador, new { catalogo = "cancelartransferencia", recurso = "24", id = activo, colaborador = "-0", status = "2", comentario = "Me lo quedo" });

            Assert.Equal(2, Estado(activo)["status"]);
            Assert.Equal(new[] { 11, persona, 1 }, Historial(activo));
        }

        [Fact]
        public async Task Rechazado_se_reasigna_a_otro_o_a_uno_mismo_con_autoactivo()
        {
            int persona = Colaborador(6004);
            // Both assets get the code AF1000-3, so the grid below must list that code twice.
            string otro = Activo(1000, 6004, 3), mismo = Activo(1000, 6004, 3);
            HttpClient admin = await fabrica.Entrar();
            // One asset loses its AdDiv, and the grid must still list it alongside the other.
            Fabrica.Sql("UPDATE activos_base SET AdDiv=NULL WHERE id=@p0", otro);
            JToken grid = await Fabrica.Post(admin, "/catalogos/Catalogs", new { recurso = "rechazados", id = 26 });
            Assert.Equal(2, grid["info"]["contenido"].Count(fila => (string)fila["Activo"] == "AF1000-3"));

            // Reassigning to another collaborator sets status 1 with that assignee. Reassigning to
            // the acting administrator's own clave goes straight to status 2.
            await Editar(admin, new { catalogo = "rechazados", recurso = "26", id = otro, colaborador = "6004", comentario = "Revisalo" });
            await Editar(admin, new { catalogo = "rechazados", recurso = "26", id = mismo, colaborador = "1000", comentario = "Me lo quedo" });

            Assert.Equal(new object[] { 1, 6004 }, new[] { Estado(otro)["status"], Estado(otro)["id_clave_interna_asignado"] });
            Assert.Equal(new[] { 1, 1, persona }, Historial(otro));
            Assert.Equal(new object[] { 2, 1000 }, new[] { Estado(mismo)["status"], Estado(mismo)["id_clave_interna_asignado"] });
            // The self-reassignment writes two history rows, status 1 then 2, to an asset that
            // started with none.
            DataTable historial = Fabrica.Sql("SELECT status FROM hitorial_activos_status_emp WHERE id_activo=@p0 ORDER BY id", mismo);
            Assert.Equal(new object[] { 1, 2 }, new[] { historial.Rows[0][0], historial.Rows[1][0] });
        }

        [Fact]
        public async Task Baja_con_documento_se_rechaza_se_cancela_y_se_autoriza()
        {
            int persona = Colaborador(6005);
            string activo = Activo(6005, 6005, 2);
            HttpClient colaborador = await fabrica.Entrar("6005", "clave6005");
            HttpClient admin = await fabrica.Entrar();
            MultipartFormDataContent form = new MultipartFormDataContent();
            // Sent as the multipart field "file". The reply gives filename, unqid, size, extencion
            // and ContentType, which the document entry reuses.
            form.Add(new ByteArrayContent(new byte[] { 37, 80, 68, 70 }), "file", "acta.pdf");
            JObject subido = JObject.Parse(await (await colaborador.PostAsync("/Subida_archivos/Uploadfile", form)).Content.ReadAsStringAsync());
            // The documento array holds the uploaded file plus an entry whose imgname starts with
            // ../ and that was never uploaded. The checks below expect only the uploaded one to be
            // recorded.
            string documento = JsonConvert.SerializeObject(new[] {
                new { imgname = (string)subido["filename"], unqid = (string)subido["unqid"], size = (string)subido["size"], extension = (string)subido["extencion"], type = (string)subido["ContentType"] },
                new { imgname = "../fuera.pdf", unqid = "fuera", size = "1", extension = ".pdf", type = "application/pdf" } });

            await Editar(colaborador, new { catalogo = "activobaja", recurso = "21", id = activo, status = "9", colaborador = "-0", comentario = "Se rompio", documento }, "/catalogos/Editbajas");

            // The upload must end up under the running app's web root in uploads/pdf; the test
            // then deletes it so the file doesn't stay behind.
            string pdf = Path.Combine(fabrica.Services.GetRequiredService<IWebHostEnvironment>().WebRootPath, "uploads", "pdf", (string)subido["filename"]);
            Assert.True(File.Exists(pdf));
            File.Delete(pdf);
            Assert.Equal(9, Estado(activo)["status"]);
            Assert.Equal(new[] { 9, persona, 1 }, Historial(activo));
            DataTable documentos = Fabrica.Sql("SELECT name,status_inv,extension FROM detalle_ducumentos WHERE id_asing=@p0", activo);
            Assert.Equal(1, documentos.Rows.Count);
            // The single detail row stores the unqid as name, status_inv 9 and the .pdf extension.
            Assert.Equal(new object[] { (string)subido["unqid"], 9, ".pdf" }, documentos.Rows[0].ItemArray);
            //La lista de bajas por autorizar del director corre tambien con el agrupado estricto de MySQL
            MySqlCommand porAutorizar = new MySqlCommand("SET SESSION sql_mode='ONLY_FULL_GROUP_BY'; " + new ClassGetCatalogos().Catalogos("autorizar"));
            porAutorizar.Parameters.AddWithValue("@clave_interna", 1000);
            ClassConnexionMySQL estricta = new ClassConnexionMySQL(Fabrica.Cadena + ";Pooling=false");
            Assert.True(estricta.CargaTabla(porAutorizar, out DataTable lista) == 1, estricta.MensajeError);
            // Exactly one row of the director's list must carry this asset's code.
            Assert.Single(lista.Select("Activo='AF6005-2'"));

            // The director returns the disposal with status 8; the history records 1 as employee
            // and the collaborator as destination.
            await Editar(admin, new { catalogo = "autorizar", recurso = "27", id = activo, status = "8", comentario = "Falta el dictamen" });
            Assert.Equal(8, Estado(activo)["status"]);
            Assert.Equal(new[] { 8, 1, persona }, Historial(activo));

            // Cancelling with an empty colaborador restores status 2 and writes history status 11
            // with the collaborator on both sides.
            await Editar(colaborador, new { catalogo = "cancelarbaja", recurso = "29", id = activo, status = "2", colaborador = "", comentario = "Lo sigo usando" });
            Assert.Equal(2, Estado(activo)["status"]);
            Assert.Equal(new[] { 11, persona, persona }, Historial(activo));

            // The second disposal sends an empty document list. Authorizing it with status 10
            // closes the sequence.
            await Editar(colaborador, new { catalogo = "activobaja", recurso = "21", id = activo, status = "9", colaborador = "-0", comentario = "Ahora si", documento = "[]" }, "/catalogos/Editbajas");
            await Editar(admin, new { catalogo = "autorizar", recurso = "27", id = activo, status = "10", comentario = "Procede" });
            Assert.Equal(10, Estado(activo)["status"]);
            Assert.Equal(new[] { 10, 1, persona }, Historial(activo));
        }

        [Fact]
        public async Task Editar_de_cada_paso_manda_el_recurso_de_su_pagina()
        {
            Colaborador(6006);
            string activo = Activo(6006, 6006, 2);
            HttpClient colaborador = await fabrica.Entrar("6006", "clave6006");

            // Each page name, spelled as the app routes it, is paired with the resource value its
            // Editar view must send.
            foreach ((string pagina, int recurso) in new[] { ("misactivos", 21), ("activosasignados", 22), ("transferencias_entrada", 23), ("tranasferencia_rechazada", 24), ("rechazados", 26), ("autorizar", 27), ("bajas_rechazadas", 29) })
            {
                string html = await colaborador.GetStringAsync("/Catalogos/Editar/" + pagina + "/" + activo);
                // The markup must have the value attribute directly before data-campos="recurso",
                // the same shape Campos matches in the catalog tests.
                Assert.Contains("value=\"" + recurso + "\" data-campos=\"recurso\"", html);
            }
        }
    }
}
