-- PELVANO: MariaDB/MySQL schema, every table and column that the application's SQL names
-- (Clases/ClassGet*.cs and the controllers). Load it, then datos.sql, into an empty database.
SET NAMES utf8mb4;

-- Collaborators (sign-in by clave_interna, bcrypt password).
CREATE TABLE IF NOT EXISTS persona (
  persona_id INT NOT NULL AUTO_INCREMENT,
  paterno VARCHAR(100) NOT NULL DEFAULT '',
  materno VARCHAR(100) NOT NULL DEFAULT '',
  nombre VARCHAR(100) NOT NULL DEFAULT '',
  fecha_nacimiento DATE NULL,
  curp VARCHAR(18) NULL,
  nss VARCHAR(20) NULL,
  foto VARCHAR(255) NULL,
  fecha_ingreso DATE NULL,
  clave_interna INT NOT NULL,
  password VARCHAR(255) NULL,
  jornada_id INT NULL,
  departamento_id INT NULL,
  email VARCHAR(150) NULL,
  contar_festivos TINYINT NULL DEFAULT 0,
  contar_descansos TINYINT NULL DEFAULT 0,
  maximo_dias_consecutivos INT NULL,
  dias_base INT NULL,
  incremento_anual DECIMAL(10,2) NULL,
  sueldo_diario DECIMAL(14,2) NULL,
  sueldo_mensual DECIMAL(14,2) NULL,
  saldo_inicial DECIMAL(10,2) NULL,
  jefe_id INT NULL,
  id_politica INT NULL,
  estado TINYINT NOT NULL DEFAULT 1,
  id_puesto INT NULL,
  img VARCHAR(255) NULL,
  mediaType VARCHAR(100) NULL,
  PRIMARY KEY (persona_id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Legacy user table (usuarioslogin, usuarios_activos).
CREATE TABLE IF NOT EXISTS usuarios (
  idUsuarios INT NOT NULL AUTO_INCREMENT,
  `user` VARCHAR(100) NOT NULL,
  passwd VARCHAR(255) NULL,
  nombre VARCHAR(100) NOT NULL DEFAULT '',
  apellidos VARCHAR(150) NOT NULL DEFAULT '',
  img VARCHAR(255) NULL,
  status TINYINT NOT NULL DEFAULT 1,
  PRIMARY KEY (idUsuarios)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS perfiles (
  idPerfiles INT NOT NULL AUTO_INCREMENT,
  nombre VARCHAR(100) NOT NULL,
  descripcion VARCHAR(255) NULL,
  status TINYINT NOT NULL DEFAULT 1,
  us_alta INT NULL,
  f_actualiza DATETIME NULL,
  us_actualiza INT NULL,
  PRIMARY KEY (idPerfiles)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Profile of each collaborator (idUsuarios = persona.persona_id).
CREATE TABLE IF NOT EXISTS usuariosperfiles (
  idUsuariosPerfiles INT NOT NULL AUTO_INCREMENT,
  idUsuarios INT NOT NULL,
  idPerfiles INT NOT NULL,
  us_alta INT NULL,
  created DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
  f_actualiza DATETIME NULL,
  us_actualiza INT NULL,
  PRIMARY KEY (idUsuariosPerfiles)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Pages and menu entries (id_recurso_padre 0 = top level; tipo_recurso 1 = menu entry).
CREATE TABLE IF NOT EXISTS recursos (
  idRecursos INT NOT NULL AUTO_INCREMENT,
  id_recurso_padre INT NOT NULL DEFAULT 0,
  nombre VARCHAR(100) NOT NULL,
  url VARCHAR(255) NOT NULL DEFAULT '',
  icono VARCHAR(255) NOT NULL DEFAULT '',
  orden INT NOT NULL DEFAULT 0,
  arrow TINYINT NOT NULL DEFAULT 0,
  tipo_recurso INT NOT NULL DEFAULT 1,
  status TINYINT NOT NULL DEFAULT 1,
  PRIMARY KEY (idRecursos)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Rights on a resource for a user (tipo_asignacion 1) or a profile (2), id_referencia its id.
CREATE TABLE IF NOT EXISTS perfilesrecursos (
  idperfilesRecursos INT NOT NULL AUTO_INCREMENT,
  tipo_asignacion INT NOT NULL,
  id_referencia INT NOT NULL,
  idRecursos INT NOT NULL,
  consultar TINYINT NOT NULL DEFAULT 0,
  agregar TINYINT NOT NULL DEFAULT 0,
  editar TINYINT NOT NULL DEFAULT 0,
  eliminar TINYINT NOT NULL DEFAULT 0,
  denegar TINYINT NOT NULL DEFAULT 0,
  status TINYINT NOT NULL DEFAULT 1,
  PRIMARY KEY (idperfilesRecursos)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS tipos_internos (
  id_tipo INT NOT NULL,
  nom_tipo VARCHAR(50) NOT NULL,
  PRIMARY KEY (id_tipo)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Collaborator types (persona.id_politica).
CREATE TABLE IF NOT EXISTS periodo_extra (
  id_extra INT NOT NULL AUTO_INCREMENT,
  tipo_colaborador VARCHAR(100) NOT NULL,
  PRIMARY KEY (id_extra)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- id_director holds the director's clave_interna.
CREATE TABLE IF NOT EXISTS area (
  area_id INT NOT NULL AUTO_INCREMENT,
  nombre VARCHAR(150) NOT NULL,
  cod_dynamics VARCHAR(50) NULL,
  id_director INT NULL,
  PRIMARY KEY (area_id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS sucursales (
  sucursal_id INT NOT NULL AUTO_INCREMENT,
  nombre VARCHAR(150) NOT NULL,
  cod_dynamics VARCHAR(50) NULL,
  PRIMARY KEY (sucursal_id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS puestos (
  id_puesto INT NOT NULL AUTO_INCREMENT,
  nombre VARCHAR(150) NOT NULL,
  cod_espirit VARCHAR(50) NULL,
  PRIMARY KEY (id_puesto)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- id_responsable holds the responsible collaborator's clave_interna.
CREATE TABLE IF NOT EXISTS departamento (
  departamento_id INT NOT NULL AUTO_INCREMENT,
  area_id INT NOT NULL,
  nombre VARCHAR(150) NOT NULL,
  id_departamento_padre INT NULL,
  id_responsable INT NULL,
  PRIMARY KEY (departamento_id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Department at a branch (persona.departamento_id points here); id_resposable is a clave_interna.
CREATE TABLE IF NOT EXISTS departamentosxlocacion (
  id INT NOT NULL AUTO_INCREMENT,
  id_sucursal INT NOT NULL,
  id_departamento INT NOT NULL,
  id_resposable INT NULL,
  status TINYINT NOT NULL DEFAULT 1,
  f_alta DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
  f_actualiza DATETIME NULL,
  us_alta INT NULL,
  us_actualiza INT NULL,
  PRIMARY KEY (id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS ubicacion_activos (
  id INT NOT NULL AUTO_INCREMENT,
  AdDiv VARCHAR(50) NOT NULL,
  AdDivDsc VARCHAR(255) NOT NULL DEFAULT '',
  status TINYINT NOT NULL DEFAULT 1,
  f_alta DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
  f_actualiza DATETIME NULL,
  us_alta INT NULL,
  us_actualiza INT NULL,
  PRIMARY KEY (id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS motivos (
  id INT NOT NULL AUTO_INCREMENT,
  nombre VARCHAR(150) NOT NULL,
  descripcion VARCHAR(255) NULL,
  status TINYINT NOT NULL DEFAULT 1,
  us_alta INT NULL,
  f_actualiza DATETIME NULL,
  us_actualiza INT NULL,
  PRIMARY KEY (id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS notificaciones (
  id INT NOT NULL AUTO_INCREMENT,
  nombre VARCHAR(150) NOT NULL,
  descripcion VARCHAR(255) NULL,
  status TINYINT NOT NULL DEFAULT 1,
  us_alta INT NULL,
  f_actualiza DATETIME NULL,
  us_actualiza INT NULL,
  PRIMARY KEY (id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- id_persona holds a persona_id.
CREATE TABLE IF NOT EXISTS autorizadores (
  id INT NOT NULL AUTO_INCREMENT,
  id_persona INT NOT NULL,
  descripcion VARCHAR(255) NULL,
  status TINYINT NOT NULL DEFAULT 1,
  us_alta INT NULL,
  f_actualiza DATETIME NULL,
  us_actualiza INT NULL,
  PRIMARY KEY (id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS dictaminadores (
  id INT NOT NULL AUTO_INCREMENT,
  id_persona INT NOT NULL,
  descripcion VARCHAR(255) NULL,
  status TINYINT NOT NULL DEFAULT 1,
  us_alta INT NULL,
  f_actualiza DATETIME NULL,
  us_actualiza INT NULL,
  PRIMARY KEY (id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS categoria (
  id INT NOT NULL AUTO_INCREMENT,
  nombre VARCHAR(150) NOT NULL,
  us_alta INT NULL,
  f_actualiza DATETIME NULL,
  us_actualiza INT NULL,
  PRIMARY KEY (id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS status_inventario (
  id INT NOT NULL,
  nombre VARCHAR(100) NOT NULL,
  comentario VARCHAR(255) NULL,
  PRIMARY KEY (id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Assets. id_clave_interna* hold clave_interna values; the reception columns keep the ERP's
-- values as posted, Fecha_Recepcion as a date (posted yyyymmdd, searched yyyy-mm-dd).
CREATE TABLE IF NOT EXISTS activos_base (
  id INT NOT NULL AUTO_INCREMENT,
  activo VARCHAR(100) NOT NULL,
  descripcion VARCHAR(500) NULL,
  id_clave_interna_alta INT NULL,
  id_clave_interna INT NULL,
  id_clave_interna_asignado INT NULL,
  id_categoria INT NULL,
  fecha_compra DATE NULL,
  costo_activo DECIMAL(14,2) NULL,
  status INT NOT NULL DEFAULT 1,
  Numero_Recepcion VARCHAR(50) NULL,
  Linea_Articuloen_Recepcion VARCHAR(50) NULL,
  ID_Articulo VARCHAR(100) NULL,
  Fecha_Recepcion DATE NULL,
  AdDiv VARCHAR(50) NULL,
  f_alta DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
  us_alta INT NULL,
  f_actualiza DATETIME NULL,
  us_actualiza INT NULL,
  PRIMARY KEY (id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Asset history; id_empleado and id_empleado_destino hold persona_id values.
CREATE TABLE IF NOT EXISTS hitorial_activos_status_emp (
  id INT NOT NULL AUTO_INCREMENT,
  id_activo INT NOT NULL,
  id_empleado INT NULL,
  id_empleado_destino INT NULL,
  descripcion VARCHAR(1000) NULL,
  status INT NULL,
  AdDiv VARCHAR(50) NULL,
  created DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
  PRIMARY KEY (id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Write-off documents of an asset (id_asing = activos_base.id).
CREATE TABLE IF NOT EXISTS detalle_ducumentos (
  id INT NOT NULL AUTO_INCREMENT,
  id_asing INT NOT NULL,
  name VARCHAR(255) NOT NULL,
  status_inv INT NULL,
  size_in_bytes BIGINT NULL,
  created_at DATETIME NULL DEFAULT CURRENT_TIMESTAMP,
  extension VARCHAR(20) NULL,
  MIME_Type VARCHAR(100) NULL,
  PRIMARY KEY (id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Collaborators' QR codes (id_usuario = persona.persona_id).
CREATE TABLE IF NOT EXISTS usuarios_codqr (
  id INT NOT NULL AUTO_INCREMENT,
  id_usuario INT NOT NULL,
  codqr VARCHAR(255) NULL,
  imagenqr VARCHAR(255) NULL,
  urlqr VARCHAR(500) NULL,
  PRIMARY KEY (id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Visitor appointments: qr_code is the visit's code, access the entries it allows and conta
-- those used; statusespera and idEstatusCitas start at 0 (the QR reader and the Visitas API set them).
CREATE TABLE IF NOT EXISTS visitas (
  id INT NOT NULL AUTO_INCREMENT,
  nombre VARCHAR(200) NOT NULL,
  comentario VARCHAR(500) NULL,
  datestart DATE NULL,
  timeStart TIME NULL,
  access INT NOT NULL DEFAULT 1,
  conta INT NOT NULL DEFAULT 0,
  statusespera INT NOT NULL DEFAULT 0,
  idEstatusCitas INT NOT NULL DEFAULT 0,
  qr_code VARCHAR(20) NULL,
  anfitrion VARCHAR(200) NULL,
  urlimage VARCHAR(255) NULL,
  id_user INT NULL,
  PRIMARY KEY (id)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
