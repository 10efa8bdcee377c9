/*
 * Tests creating and editing collaborators through Insertuser and Edituser, and how a profile's
 * rights shape the menu and the Catalogs reply. Departamento and Perfil seed the lookup rows a
 * collaborator needs, Forma builds the posted form, QR reads back the image the server writes, and
 * Entra tries a login. A typical flow uploads a photo first and passes the returned file name and
 * JSON into the form. It then posts the form and checks the persona row, the moved photo, the QR
 * file and whether the new password logs in. Every image read from wwwroot/img is deleted
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PELVANO.Clases;
using Xunit;

namespace PELVANO.Tests
{
    [Collection("App")]
    public class UsuariosTests
    {
        private readonly Fabrica fabrica;

        public UsuariosTests(Fabrica fabrica)
        {
            this.fabrica = fabrica;
        }

        private string Img(string carpeta, string archivo)
        {
            return Path.Combine(fabrica.Services.GetRequiredService<IWebHostEnvironment>().WebRootPath, "img", carpeta, archivo);
        }

        //Departamento por locacion con su area y sucursal (el grid de colaboradores los une)
        private static object Departamento()
        {
            // The inserts must run in this order, because each one needs ids returned by
            // LAST_INSERT_ID from the earlier ones. The result is the departamentosxlocacion id,
            // which the form posts as "departamentos".
            object area = Fabrica.Valor("INSERT INTO area (nombre,cod_dynamics,id_director) VALUES ('Area P6','P6',1000); SELECT LAST_INSERT_ID()");
            object sucursal = Fabrica.Valor("INSERT INTO sucursales (nombre,cod_dynamics) VALUES ('Sucursal P6','P6'); SELECT LAST_INSERT_ID()");
            object departamento = Fabrica.Valor("INSERT INTO departamento (area_id,nombre,id_responsable) VALUES (@p0,'Departamento P6',1000); SELECT LAST_INSERT_ID()", area);
            return Fabrica.Valor("INSERT INTO departamentosxlocacion (id_sucursal,id_departamento,id_resposable) VALUES (@p0,@p1,1000); SELECT LAST_INSERT_ID()", sucursal, departamento);
        }

        private static int Perfil(string nombre)
        {
            // The new profile has no rights rows, so a collaborator holding it starts with no
            // catalogs until rights are granted.
            return Convert.ToInt32(Fabrica.Valor("INSERT INTO perfiles (nombre,descripcion,status) VALUES (@p0,'',1); SELECT LAST_INSERT_ID()", nombre));
        }

        //Lo que manda la forma de colaboradores (jefedir es el persona_id del jefe)
        private static Dictionary<string, object> Forma(string catalogo, object departamento, string password)
        {
            // catalogo selects the Insertuser or Edituser variant ("usuarios", "editusuarios" or
            // "editusuariospas"). An empty password sends an empty "passworud" so the stored one
            // is kept; otherwise it is encrypted the same way as at login.
            return new Dictionary<string, object> {
                ["catalogo"] = catalogo, ["recurso"] = "9", ["perfil"] = "1", ["nombre"] = "Nuevo", ["apellidos"] = "Paterno", ["apellidosmat"] = "Materno",
                ["fecha_nacimiento"] = "1990-05-01", ["curp"] = "", ["nss"] = "", ["correo"] = "nuevo@empresa.example", ["fecha_ingreso"] = "2024-01-15", ["status"] = "1",
                ["departamentos"] = departamento.ToString(), ["puestos"] = "1", ["jefedir"] = "1", ["tipocol"] = "1", ["festivos"] = "1", ["descansos"] = "0",
                ["sueldodia"] = "300", ["sueldomes"] = "9000", ["nameimg"] = "", ["tipoimg"] = "", ["imagen"] = "[]",
                ["maximo_dias_consecutivos"] = "5", ["dias_base"] = "5", ["incremento_anual"] = "5", ["saldo_inicial"] = "5",
                ["passworud"] = password == "" ? "" : Encrypt.EncryptString(password, Encrypt.Token()) };
        }

        //Lee y borra el PNG del QR del colaborador; regresa el texto leido y la URL guardada
        private string[] QR(int id)
        {
            DataTable qr = Fabrica.Sql("SELECT imagenqr,urlqr FROM usuarios_codqr WHERE id_usuario=@p0", id);
            // Exactly one QR row must exist for the collaborator, so a second generated QR also
            // fails here.
            Assert.Equal(1, qr.Rows.Count);
            string ruta = Img("usuariosqr", qr.Rows[0]["imagenqr"].ToString());
            // Fabrica.LeerQR decodes the saved PNG. Its text is returned alongside the stored
            // urlqr so callers can check that they agree.
            string leido = Fabrica.LeerQR(ruta);
            File.Delete(ruta);
            return new[] { leido, qr.Rows[0]["urlqr"].ToString() };
        }

        private async Task<int> Entra(string usuario, string password)
        {
            JToken respuesta = await Fabrica.Post(fabrica.CreateClient(), "/Login/Access", new { usuario, password = Encrypt.EncryptString(password, Encrypt.Token()) });
            // A failed login returns an array and a successful one an object, so both shapes are
            // read and this yields 0 or 1.
            return respuesta is JArray ? (int)respuesta[0]["status"] : (int)respuesta["status"];
        }

        [Fact]
        public async Task Insertuser_crea_colaborador_con_perfil_foto_y_QR_que_entra_con_su_password()
        {
            HttpClient admin = await fabrica.Entrar();
            object departamento = Departamento();
            MultipartFormDataContent archivo = new MultipartFormDataContent();
            archivo.Add(new ByteArrayContent(new byte[] { 137, 80, 78, 71 }), "file", "foto.png");
            // The upload reply supplies filename and ContentType, which fill nameimg and tipoimg.
            // The whole reply, wrapped in an array, fills imagen.
            JObject foto = JObject.Parse(await (await admin.PostAsync("/Subida_archivos/Uploadfile", archivo)).Content.ReadAsStringAsync());
            Dictionary<string, object> forma = Forma("usuarios", departamento, "nueva4001");
            forma["usuario"] = "4001";
            forma["nameimg"] = (string)foto["filename"];
            forma["tipoimg"] = (string)foto["ContentType"];
            forma["imagen"] = JsonConvert.SerializeObject(new[] { foto });

            JToken respuesta = await Fabrica.Post(admin, "/catalogos/Insertuser", forma);
            // The new id is looked up by clave_interna because the Insertuser reply is not read
            // for it.
            int id = Convert.ToInt32(Fabrica.Valor("SELECT persona_id FROM persona WHERE clave_interna=4001"));
            string rutaFoto = Img("usuarios", (string)foto["filename"]);
            // The photo must have moved from uploads/temp into img/usuarios. Its existence is
            // captured before the cleanup deletes it, and asserted afterwards.
            bool fotoMovida = File.Exists(rutaFoto);
            File.Delete(rutaFoto);
            string[] qr = QR(id);
            JToken grid = await Fabrica.Post(admin, "/catalogos/Catalogs", new { recurso = "usuarios", id = 9 });

            Assert.Equal(1, (int)respuesta["status"]);
            Assert.True(fotoMovida);
            Assert.Equal((string)foto["filename"], Fabrica.Valor("SELECT img FROM persona WHERE persona_id=@p0", id));
            Assert.Equal(1, await Entra("4001", "nueva4001"));
            Assert.Equal(qr[1], qr[0]);
            // The QR URL must end with the persona id encoded by
            // Encriptbase32.EncodeAsBase32String(id, true) and then URL-encoded.
            Assert.EndsWith("/" + WebUtility.UrlEncode(Encriptbase32.EncodeAsBase32String(id.ToString(), true)), qr[0]);
            // The grid joins the name as apellidos, apellidosmat, nombre. The boss's name from
            // jefedir "1" is compared verbatim, double space included.
            Assert.Contains(grid["info"]["contenido"], fila => (string)fila["Nombre Completo"] == "Paterno Materno Nuevo" && (string)fila["Jefe Directo"] == "Administrador  Sistema");
        }

        [Fact]
        public async Task Insertuser_que_no_se_guarda_no_responde_el_mensaje_de_exito()
        {
            Dictionary<string, object> forma = Forma("usuarios", Departamento(), "nueva4005");
            forma["usuario"] = "4005";
            // The test expects this 21-character curp to make the save fail: status 0, no msg and
            // no persona row.
            forma["curp"] = "CURP12345678901234567";

            JToken respuesta = await Fabrica.Post(await fabrica.Entrar(), "/catalogos/Insertuser", forma);

            Assert.Equal(0, (int)respuesta["status"]);
            Assert.Null(respuesta["msg"]);
            Assert.Equal(0L, Fabrica.Valor("SELECT COUNT(*) FROM persona WHERE clave_interna=4005"));
        }

        [Fact]
        public async Task Edituser_con_password_nuevo_cambia_la_entrada_y_hace_el_QR_que_faltaba()
        {
            HttpClient admin = await fabrica.Entrar();
            object departamento = Departamento();
            int id = Fabrica.Colaborador(4002, "antes4002", 1, Convert.ToInt32(departamento), 1);
            Dictionary<string, object> forma = Forma("editusuariospas", departamento, "despues4002");
            forma["id"] = id.ToString();
            // imagenqruser "0" marks a collaborator without a QR, so the edit must generate one,
            // which QR then reads and deletes.
            forma["imagenqruser"] = "0";

            JToken respuesta = await Fabrica.Post(admin, "/catalogos/Edituser", forma);
            string[] qr = QR(id);

            Assert.Equal(1, (int)respuesta["status"]);
            Assert.Equal(0, await Entra("4002", "antes4002"));
            Assert.Equal(1, await Entra("4002", "despues4002"));
            Assert.Equal(qr[1], qr[0]);
        }

        [Fact]
        public async Task Edituser_sin_password_deja_la_entrada_y_cambia_datos_y_perfil()
        {
            HttpClient admin = await fabrica.Entrar();
            int id = Fabrica.Colaborador(4003, "clave4003", 1);
            // A QR row already exists and imagenqruser is "1", so the count at the end must stay
            // at one row.
            Fabrica.Sql("INSERT INTO usuarios_codqr (id_usuario,codqr,imagenqr,urlqr) VALUES (@p0,'','ya.png','')", id);
            int perfil = Perfil("P6-Edicion");
            Dictionary<string, object> forma = Forma("editusuarios", Departamento(), "");
            forma["id"] = id.ToString();
            forma["imagenqruser"] = "1";
            forma["perfil"] = perfil.ToString();

            JToken respuesta = await Fabrica.Post(admin, "/catalogos/Edituser", forma);

            Assert.Equal(1, (int)respuesta["status"]);
            Assert.Equal(1, await Entra("4003", "clave4003"));
            Assert.Equal("Nuevo", Fabrica.Valor("SELECT nombre FROM persona WHERE persona_id=@p0", id));
            Assert.Equal(perfil, Convert.ToInt32(Fabrica.Valor("SELECT idPerfiles FROM usuariosperfiles WHERE idUsuarios=@p0", id)));
            Assert.Equal(1L, Fabrica.Valor("SELECT COUNT(*) FROM usuarios_codqr WHERE id_usuario=@p0", id));
        }

        [Fact]
        public async Task Derechos_dados_a_un_perfil_cambian_el_menu_y_lo_que_Catalogs_responde()
        {
            HttpClient admin = await fabrica.Entrar();
            int perfil = Perfil("P6-Permisos");
            Fabrica.Colaborador(4004, "clave4004", perfil);
            HttpClient cliente = await fabrica.Entrar("4004", "clave4004");
            Func<Task<JToken>> catalogo = () => Fabrica.Post(cliente, "/catalogos/Catalogs", new { recurso = "usuarios", id = 9 });
            // Builds a rights row for the new profile; only agregar and denegar vary.
            Func<object, int, int, int, object> fila = (id, recurso, agregar, denegar) => new { id, tipo = 2, referencia = perfil, recurso, checkcon = 1, checkadd = agregar, checkedit = 1, checkdelet = 0, checkdeny = denegar };

            // Grants resources 3 and 9 without agregar. The first Catalogs reply must show status
            // 1 with agregar 0 and editar 1.
            await Fabrica.Post(admin, "/catalogos/InsertDatospermisos/20", new { datos = new[] { fila(0, 3, 0, 0), fila(0, 9, 0, 0) } });
            JToken dado = await catalogo();
            // A fresh login returns the menu for these rights: the usuarios link appears, and the
            // perfiles link, not granted here, does not.
            JToken menu = await Fabrica.Post(fabrica.CreateClient(), "/Login/Access", new { usuario = "4004", password = Encrypt.EncryptString("clave4004", Encrypt.Token()) });
            DataTable filas = Fabrica.Sql("SELECT idperfilesRecursos FROM perfilesrecursos WHERE id_referencia=@p0 ORDER BY idRecursos", perfil);
            // Existing row ids are taken in idRecursos order, so Rows[0] is resource 3 and Rows[1]
            // is resource 9. The update turns agregar on for 9.
            await Fabrica.Post(admin, "/catalogos/UpdateDatosPermisos/4", new { datos = new[] { fila(filas.Rows[0][0], 3, 0, 0), fila(filas.Rows[1][0], 9, 1, 0) } });
            JToken cambiado = await catalogo();
            // Adds a second row for resource 9 with denegar on. Catalogs then answers "No tiene
            // permisos", so the deny row prevails over the earlier grant.
            await Fabrica.Post(admin, "/catalogos/InsertDatospermisos/20", new { datos = new[] { fila(0, 9, 0, 1) } });
            JToken denegado = await catalogo();

            Assert.Equal(new[] { 1, 0, 1 }, new[] { (int)dado["status"], (int)dado["permisos"]["info"][0]["agregar"], (int)dado["permisos"]["info"][0]["editar"] });
            Assert.Contains("href='/Catalogos/V1/usuarios/9'", (string)menu["info"]);
            Assert.DoesNotContain("/Catalogos/V1/perfiles/8", (string)menu["info"]);
            Assert.Equal(1, (int)cambiado["permisos"]["info"][0]["agregar"]);
            Assert.Equal("No tiene permisos", (string)denegado["info"]);
        }
    }
}
