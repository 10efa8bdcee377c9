using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using PELVANO.Clases;
using Xunit;

namespace PELVANO.Tests
{
    [Collection("App")]
    public class RequisicionesTests
    {
        private readonly Fabrica fabrica;

        public RequisicionesTests(Fabrica fabrica)
        {
            this.fabrica = fabrica;
        }

        private static void Registrada(string recepcion, string linea, string articulo, string fecha)
        {
            // The asset code is built from "REQ-", the reception and the line, so each registered
            // line gets a distinct code. The date is passed in the compact year-month-day text
            // form.
            Fabrica.Sql("INSERT INTO activos_base (activo,descripcion,status,Numero_Recepcion,Linea_Articuloen_Recepcion,ID_Articulo,Fecha_Recepcion) VALUES (@p0,'Registrado',2,@p1,@p2,@p3,@p4)",
                "REQ-" + recepcion + "-" + linea, recepcion, linea, articulo, fecha);
        }

        [Fact]
        public async Task Buscar_Requisiciones_deja_fuera_las_lineas_registradas()
        {
            HttpClient cliente = await fabrica.Entrar();
            Registrada("1001", "2", "MON-0240", "20240315");

            // The request sends the date with hyphens, while the returned Fecha_Recepcion is
            // expected in the compact form checked two lines below.
            JToken lineas = await Fabrica.Post(cliente, "/catalogos/Buscar_Requisiciones", new { nrecepcion = "1001", fecha_recepcion = "2024-03-15" });

            Assert.Equal(new[] { "1", "3" }, lineas.Select(l => (string)l["Linea_Articuloen_Recepcion"]));
            Assert.Equal("20240315", (string)lineas[0]["Fecha_Recepcion"]);
        }

        [Fact]
        public async Task Auditoria_marca_solo_la_linea_registrada()
        {
            HttpClient cliente = await fabrica.Entrar();
            Registrada("1003", "2", "SIL-0055", "20240402");

            JToken respuesta = await Fabrica.Post(cliente, "/catalogos/Auditoria", new { nrecepcion = "1003", fecha_recepcion = "2024-04-02", recurso = "auditoria_activos", id = 18 });

            // Each entry in info.contenido is one reception line. Its Registrado field carries
            // HTML, and only a registered line contains the glyphicon-ok icon.
            JToken[] filas = respuesta["info"]["contenido"].ToArray();
            Assert.Equal(4, filas.Length);
            Assert.Equal(new[] { "2" }, filas.Where(f => ((string)f["Registrado"]).Contains("glyphicon-ok")).Select(f => (string)f["Linea_Articuloen_Recepcion"]));
        }

        [Fact]
        public async Task Insert_activo_a_otro_colaborador_queda_asignado_y_a_si_mismo_aceptado_con_ubicacion()
        {
            HttpClient cliente = await fabrica.Entrar();
            Fabrica.Colaborador(5001, "clave5001", 1);
            int categoria = Convert.ToInt32(Fabrica.Valor("INSERT INTO categoria (nombre) VALUES ('Computo'); SELECT LAST_INSERT_ID()"));
            Fabrica.Sql("INSERT INTO ubicacion_activos (AdDiv,AdDivDsc,status) VALUES ('UB-5','Almacen',1)");
            // Builds the Insert_activo form. Only the asset code and the target colaborador differ
            // between the two calls; category and location come from the rows just inserted.
            Func<string, string, object> activo = (codigo, colaborador) => new
            {
                catalogo = "activos", recurso = 19, activo = codigo, descripcion = "Proyector 3500 lúmenes", categoria, fecha_compra = "2024-05-21", costo = "9200.00",
                numrecepcion = "1004", nlinea = "1", fecha_recep = "20240520", id_articulo = "PRO-0730", colaborador, comentario = "Alta", ubicacion = "UB-5"
            };

            JToken otro = await Fabrica.Post(cliente, "/catalogos/Insert_activo/19", activo("ACT-5001", "5001"));
            // Assigning to collaborator 1000 is the self-assignment case in the test name.
            JToken propio = await Fabrica.Post(cliente, "/catalogos/Insert_activo/19", activo("ACT-5002", "1000"));

            Assert.Equal(1, (int)otro["status"]);
            Assert.Equal(1, (int)propio["status"]);
            // An asset for another collaborator stays at status 1 with no AdDiv and a one-entry
            // history of status 1. Values are normalised because status may be read as sbyte or
            // int, while GROUP_CONCAT yields a string.
            Assert.Equal(new object[] { 1, DBNull.Value, "1" }, Fabrica.Sql("SELECT status,AdDiv,(SELECT GROUP_CONCAT(H.status) FROM hitorial_activos_status_emp H WHERE H.id_activo=A.id) FROM activos_base A WHERE activo='ACT-5001'").Rows[0].ItemArray.Select(v => v is sbyte || v is int ? Convert.ToInt32(v) : v));
            // Fabrica.Correo fetches the sent mail by subject. The leading newline makes the match
            // a To header line rather than text in the body.
            Assert.Contains("\nTo: colaborador@empresa.example", await Fabrica.Correo("Activos: Nuevo Activo"));
            // The self-assigned asset reaches status 2 with the location set. Its history, ordered
            // by H.id, reads "1,2", so it passed through status 1 before status 2.
            Assert.Equal(new object[] { 2, "UB-5", "1,2" }, Fabrica.Sql("SELECT status,AdDiv,(SELECT GROUP_CONCAT(H.status ORDER BY H.id) FROM hitorial_activos_status_emp H WHERE H.id_activo=A.id) FROM activos_base A WHERE activo='ACT-5002'").Rows[0].ItemArray.Select(v => v is sbyte || v is int ? Convert.ToInt32(v) : v));
        }

        [Fact]
        public void Una_sentencia_que_el_servidor_del_ERP_no_corre_regresa_status_0_con_su_mensaje()
        {
            // Calls the helper directly rather than over HTTP. A statement the server cannot run
            // must come back as status 0 with the server's message in info[0]["msg-int"], not as
            // an exception.
            var respuesta = new ClassMetodos().Consultajsmssql("select Numero_Recepcion from tabla_inexistente where Numero_Recepcion=@n", new JObject { ["n"] = "1001" });

            Assert.Equal(0, respuesta["status"]);
            Assert.Contains("tabla_inexistente", (string)((JArray)respuesta["info"])[0]["msg-int"]);
        }
    }
}
