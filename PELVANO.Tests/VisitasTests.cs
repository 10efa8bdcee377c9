/*
 * Covers the visit catalog through the logged-in catalogos endpoints and the /Visitas API, which
 * is called without logging in. Visita inserts a row directly with defaults and returns its id;
 * Alta builds the form the visit screen posts. Catalog tests check the saved row and the QR image
 * under PELVANO/wwwroot/img/visitasqr, found from Fabrica.Raiz(). API tests check which rows GET
 * and POST select, and that PUT and DELETE change only the named row.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace PELVANO.Tests
{
    [Collection("App")]
    public class VisitasTests
    {
        private readonly Fabrica fabrica;

        public VisitasTests(Fabrica fabrica)
        {
            this.fabrica = fabrica;
        }

        //Visita de prueba; regresa su id
        private static int Visita(string nombre, string fecha = "2030-01-15", int statusespera = 0, int conta = 0, int access = 1, int estatus = 0)
        {
            // The default date lies in the future. access, conta, statusespera and idEstatusCitas
            // are the fields the API filters use, so each one is a parameter.
            return Convert.ToInt32(Fabrica.Valor("INSERT INTO visitas (nombre,comentario,datestart,timeStart,access,conta,statusespera,idEstatusCitas,qr_code,anfitrion,id_user) VALUES (@p0,'nota',@p1,'10:30',@p2,@p3,@p4,@p5,'123','Anfitrion',1); SELECT LAST_INSERT_ID()",
                nombre, fecha, access, conta, statusespera, estatus));
        }

        private static object Alta(string nombre)
        {
            // fecha is in compact form. cantidad "2" is expected to be stored as access 2, as the
            // insert test checks.
            return new { nombre, comentario = "Junta", fecha = "20300120", hora = "09:15", cantidad = "2", anfitrion = "Admin", recurso = "38", catalogo = "visitas" };
        }

        [Fact]
        public async Task Insertvisita_guarda_la_visita_y_su_QR_con_el_codigo()
        {
            HttpClient cliente = await fabrica.Entrar();

            JToken respuesta = await Fabrica.Post(cliente, "/catalogos/Insertvisita", Alta("Visita alta"));

            string imagenqr = (string)respuesta["imagenqr"];
            string ruta = Path.Combine(Fabrica.Raiz(), "PELVANO", "wwwroot", "img", "visitasqr", imagenqr);
            // Filters by name and by urlimage, so the row found is the one that owns the returned
            // image.
            DataTable fila = Fabrica.Sql("SELECT qr_code,access,id_user,date_format(datestart,'%Y%m%d') AS fecha FROM visitas WHERE nombre='Visita alta' AND urlimage=@p0", imagenqr);
            string leido = Fabrica.LeerQR(ruta);
            File.Delete(ruta);
            Assert.Equal(1, (int)respuesta["status"]);
            Assert.Equal(1, fila.Rows.Count);
            Assert.Equal("20300120", fila.Rows[0]["fecha"]);
            Assert.Equal(2, Convert.ToInt32(fila.Rows[0]["access"]));
            Assert.Equal(1, Convert.ToInt32(fila.Rows[0]["id_user"]));
            // The text decoded from the image must equal the row's qr_code.
            Assert.Equal(fila.Rows[0]["qr_code"], leido);
        }

        [Fact]
        public async Task Insertvisita_sin_derecho_de_agregar_no_guarda_ni_escribe_QR()
        {
            int perfil = Convert.ToInt32(Fabrica.Valor("INSERT INTO perfiles (nombre,descripcion,status) VALUES ('Sin agregar visitas','',1); SELECT LAST_INSERT_ID()"));
            // Grants every right on resource 38 except agregar.
            Fabrica.Sql("INSERT INTO perfilesrecursos (tipo_asignacion,id_referencia,idRecursos,consultar,agregar,editar,eliminar,denegar,status) VALUES (2,@p0,38,1,0,1,1,0,1)", perfil);
            Fabrica.Colaborador(7001, "clave7001", perfil);
            HttpClient cliente = await fabrica.Entrar("7001", "clave7001");
            string carpeta = Path.Combine(Fabrica.Raiz(), "PELVANO", "wwwroot", "img", "visitasqr");
            int imagenes = Directory.GetFiles(carpeta).Length;

            JToken respuesta = await Fabrica.Post(cliente, "/catalogos/Insertvisita", Alta("Visita sin derecho"));

            // A refused insert replies without imagenqr, saves no row and adds no image file.
            Assert.Null(respuesta["imagenqr"]);
            Assert.Equal(0, Convert.ToInt32(Fabrica.Valor("SELECT COUNT(*) FROM visitas WHERE nombre='Visita sin derecho'")));
            Assert.Equal(imagenes, Directory.GetFiles(carpeta).Length);
        }

        [Fact]
        public async Task Edit_cambia_la_visita()
        {
            int id = Visita("Visita por editar");
            HttpClient cliente = await fabrica.Entrar();

            JToken respuesta = await Fabrica.Post(cliente, "/catalogos/Edit", new { id = id.ToString(), nombre = "Visita editada", comentario = "otra", fecha = "20300202", hora = "16:45", cantidad = "3", anfitrion = "Otro", recurso = "38", catalogo = "visitas" });

            DataTable fila = Fabrica.Sql("SELECT nombre,access,anfitrion,date_format(datestart,'%Y%m%d') AS fecha,time_format(timeStart,'%H:%i') AS hora FROM visitas WHERE id=@p0", id);
            Assert.Equal(1, (int)respuesta["status"]);
            Assert.Equal(new object[] { "Visita editada", 3, "Otro", "20300202", "16:45" }, new object[] { fila.Rows[0]["nombre"], Convert.ToInt32(fila.Rows[0]["access"]), fila.Rows[0]["anfitrion"], fila.Rows[0]["fecha"], fila.Rows[0]["hora"] });
        }

        [Fact]
        public async Task Delete_borra_la_visita()
        {
            int id = Visita("Visita por borrar");
            HttpClient cliente = await fabrica.Entrar();

            JToken respuesta = await Fabrica.Post(cliente, "/catalogos/Delete", new { ident = id.ToString(), recurso = "38", catalogo = "visitas" });

            Assert.Equal(1, (int)respuesta["status"]);
            Assert.Equal(0, Convert.ToInt32(Fabrica.Valor("SELECT COUNT(*) FROM visitas WHERE id=@p0", id)));
        }

        [Fact]
        public async Task Get_da_solo_las_visitas_en_espera_con_accesos()
        {
            // conta equal to access is still listed, one above it is not, and statusespera 2 is
            // excluded.
            int espera = Visita("API espera", statusespera: 1, conta: 1, access: 1);
            int agotada = Visita("API agotada", statusespera: 1, conta: 2, access: 1);
            int atendida = Visita("API atendida", statusespera: 2);

            // GET returns a bare JSON array of visits.
            JArray respuesta = JArray.Parse(await fabrica.CreateClient().GetStringAsync("/Visitas"));

            int[] ids = respuesta.Select(v => (int)v["id"]).ToArray();
            Assert.Contains(espera, ids);
            Assert.DoesNotContain(agotada, ids);
            Assert.DoesNotContain(atendida, ids);
        }

        [Fact]
        public async Task Post_da_las_visitas_de_la_fecha_y_status()
        {
            // Only the first row matches both date and status; each of the other two differs in
            // just one of them.
            int buscada = Visita("API fecha", "2031-03-03", estatus: 5);
            Visita("API otro status", "2031-03-03", estatus: 6);
            Visita("API otra fecha", "2031-03-04", estatus: 5);

            JToken respuesta = await Fabrica.Post(fabrica.CreateClient(), "/Visitas", new { fecha = "2031-03-03", status = 5 });

            Assert.Equal(1, (int)respuesta["status"]);
            // The ids are read from the upper-case "ID" key of each row in info.contenido.
            Assert.Equal(new[] { buscada }, respuesta["info"]["contenido"].Select(v => (int)v["ID"]));
        }

        [Fact]
        public async Task Put_cambia_el_status_y_deja_statusespera_2()
        {
            int id = Visita("API put", statusespera: 1);

            // PUT takes the id and the new status in the body. statusespera must end at 2 even
            // though the visit started at 1.
            HttpResponseMessage respuesta = await fabrica.CreateClient().PutAsync("/Visitas", new StringContent("{\"id\":" + id + ",\"status\":4}", Encoding.UTF8, "application/json"));

            DataTable fila = Fabrica.Sql("SELECT idEstatusCitas,statusespera FROM visitas WHERE id=@p0", id);
            Assert.True(respuesta.IsSuccessStatusCode);
            Assert.Equal(4, Convert.ToInt32(fila.Rows[0]["idEstatusCitas"]));
            Assert.Equal(2, Convert.ToInt32(fila.Rows[0]["statusespera"]));
        }

        [Fact]
        public async Task Delete_de_la_API_borra_solo_la_visita_nombrada()
        {
            int id = Visita("API borrar");
            int otra = Visita("API conservar");

            // The visit id goes in the route, and the second visit must survive.
            HttpResponseMessage respuesta = await fabrica.CreateClient().DeleteAsync("/Visitas/" + id);

            Assert.True(respuesta.IsSuccessStatusCode);
            Assert.Equal(0, Convert.ToInt32(Fabrica.Valor("SELECT COUNT(*) FROM visitas WHERE id=@p0", id)));
            Assert.Equal(1, Convert.ToInt32(Fabrica.Valor("SELECT COUNT(*) FROM visitas WHERE id=@p0", otra)));
        }
    }
}
