-- The web service stand-in's own central database: the polos that the polo sign-in looks up
-- (TipoConsulta=Polos), the addresses that the CEP lookup answers and the attendances that the
-- REST API answers by status group and month.
SET NAMES utf8mb4;

CREATE TABLE polos (
  `id` INT NOT NULL AUTO_INCREMENT,
  `polo` VARCHAR(50) NOT NULL,
  `senha_polo_mobile` VARCHAR(50) NOT NULL,
  `bloqueado` CHAR(1) NOT NULL DEFAULT 'N',
  `bloqueado_motivo` VARCHAR(255) NULL,
  `nome_fantasia` VARCHAR(100) NULL,
  `nome_completo` VARCHAR(255) NULL,
  `dados_servidor` VARCHAR(100) NOT NULL,
  `porta_servidor` VARCHAR(10) NULL,
  `dados_usuario` VARCHAR(100) NOT NULL,
  `dados_base_dados` VARCHAR(100) NOT NULL,
  `dados_senha` VARCHAR(100) NOT NULL,
  PRIMARY KEY (id)
);

CREATE TABLE ceps (
  `cep` CHAR(9) NOT NULL,
  `logradouro` VARCHAR(255) NULL,
  `complemento` VARCHAR(255) NULL,
  `bairro` VARCHAR(100) NULL,
  `localidade` VARCHAR(100) NULL,
  `uf` CHAR(2) NULL,
  `unidade` VARCHAR(100) NULL,
  `ibge` VARCHAR(10) NULL,
  `gia` VARCHAR(10) NULL,
  PRIMARY KEY (cep)
);

CREATE TABLE atendimentos (
  `id` INT NOT NULL AUTO_INCREMENT,
  `status_agrupado` INT NOT NULL,
  `data_venda` DATE NOT NULL,
  `cliente_nome_completo` VARCHAR(255) NULL,
  `cliente_telefone1` VARCHAR(50) NULL,
  PRIMARY KEY (id)
);
