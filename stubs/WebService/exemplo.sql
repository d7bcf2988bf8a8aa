-- Sample data for a try (iniciar.sh loads it once): polo CENTRO (password 1234) on the polo
-- database imo_polo of this machine; users JOAO / 123 (all sectors) and MARIA / 456 (LOCAÇÃO).
SET NAMES utf8mb4;

INSERT INTO imo_central.polos (polo, senha_polo_mobile, bloqueado, nome_fantasia, nome_completo, dados_servidor, porta_servidor, dados_usuario, dados_base_dados, dados_senha)
VALUES ('CENTRO', '1234', 'N', 'IMOBILIÁRIA EXEMPLO', 'IMOBILIÁRIA EXEMPLO LTDA', '127.0.0.1', '3306', 'imocorretor', 'imo_polo', 'imocorretor'),
       ('ANTIGO', '9999', 'S', 'POLO ANTIGO', 'POLO ANTIGO LTDA', '127.0.0.1', '3306', 'imocorretor', 'imo_polo', 'imocorretor');

INSERT INTO imo_central.ceps (cep, logradouro, complemento, bairro, localidade, uf, unidade, ibge, gia)
VALUES ('20040-020', 'Avenida Rio Branco', 'até 100 - lado par', 'Centro', 'Rio de Janeiro', 'RJ', '', '3304557', '');

INSERT INTO imo_polo.usuario (`Nome do Usuario`, senha_app_imogerencia, setor, setores_acesso, Observacao, equipe, bloqueado, ver_proprietario_venda, PoderVerProprietarioTodosImoveis, PoderAlterarLaudo, perfil_corretor, poder_conferir_laudo, poder_aprovar_laudo, poder_atualizar_laudo)
VALUES ('JOAO', '123', 'CORRETAGEM', 'TODOS', 'GERENTE', 'A', 'N', 'S', 'S', 'S', 'AVULSO', 'S', 'S', 'S'),
       ('MARIA', '456', 'LOCAÇÃO', 'LOCAÇÃO', 'CORRETOR', 'A', 'N', 'N', 'N', 'N', 'AVULSO', 'N', 'N', 'N'),
       ('PEDRO', '789', 'CORRETAGEM', 'VENDA', 'CORRETOR', 'B', 'S', 'N', 'N', 'N', 'AVULSO', 'N', 'N', 'N');

INSERT INTO imo_polo.configuracoes (identificacao, valor)
VALUES ('LinkFotosImovelSite', 'http://127.0.0.1:5080/imovel/'),
       ('CampoParaComplementoLinkFotosSite', 'Codigo'),
       ('FotosLaudosDiretorioURL', 'http://127.0.0.1:5080/fotos/');

INSERT INTO imo_polo.fila_corretores (setor, fila, posicao, nome_usuario)
VALUES ('CORRETAGEM', 'FILA 1', 1, 'JOAO'), ('CORRETAGEM', 'FILA 1', 2, 'PEDRO'),
       ('LOCAÇÃO', 'FILA LOCAÇÃO', 1, 'MARIA');

INSERT INTO imo_polo.clientes (CODIGO, NOMEFIR) VALUES (1, 'CLIENTE UM'), (2, 'CLIENTE DOIS');

INSERT INTO imo_polo.atendimento_cliente_fases (setor, ordem, identificacao_fase, descricao_fase, obs_fase)
VALUES ('CORRETAGEM', 1, 'NOVO', 'Novo contato', 'Ligar em até 24h'), ('CORRETAGEM', 2, 'VISITA', 'Visita marcada', 'Confirmar na véspera'),
       ('LOCAÇÃO', 1, 'NOVO', 'Novo contato', 'Ligar em até 24h');

INSERT INTO imo_polo.msg_usuarios (De, Para, `Data e Hora do Envio`, id_clientes, `Nome Cliente`, MSG, Acesso, meio_contato, `Telefone Para Retorno`, email_cliente, codigo_imovel, regra3, SETOR, fila_corretor, `Status do Retorno`, status)
VALUES ('ANA', 'JOAO', NOW(), 1, 'CLIENTE UM', 'Procura apartamento', 'TELEFONE', 'SITE', '21988887777', 'um@exemplo.com', 'AP2V', 'N', 'CORRETAGEM', 'FILA 1', 'NOVO', 'ATIVO'),
       ('ANA', 'MARIA', NOW(), 2, 'CLIENTE DOIS', 'Procura casa para alugar', 'WHATSAPP', 'PORTAL', '21977776666', NULL, NULL, 'S', 'LOCAÇÃO', 'FILA LOCAÇÃO', 'NOVO', 'ATIVO');

INSERT INTO imo_polo.imoveis_venda (id, Codigo, setor, Operacao, aprovado_por, terreno_especial, Tipo, subtipo, categoria, Cep, Endereco, endereco_numero,
  Bairro, Cidade, Estado, `Valor Aluguel`, `Numero Quartos`, area_total, Proprietario, `Telefone Celular`, email, opcionista1, chaves_numero, chaves_imovel, visita)
VALUES (1, 'CA1', 'LOCAÇÃO', 'P/ALUGUEL', 'JOAO', 'N', 'CASA', 'CASA PADRÃO', 'TÉRREA', '20040020', 'RUA DA ALFÂNDEGA', '10', 'CENTRO', 'RIO DE JANEIRO', 'RJ',
        2500, 2, 80, 'DONA CASA', '21966665555', 'dona@exemplo.com', 'MARIA', 0, NULL, NULL),
       (2, 'AP2V', 'CORRETAGEM', 'P/VENDA', 'JOAO', 'N', 'APARTAMENTO', 'APARTAMENTO PADRÃO', 'PADRÃO', '20040020', 'AVENIDA RIO BRANCO', '100', 'CENTRO',
        'RIO DE JANEIRO', 'RJ', 450000, 2, 70, 'DONO APTO', '21955554444', 'dono@exemplo.com', 'JOAO', 7, 'PORTARIA', 'LIGAR ANTES');

INSERT INTO imo_polo.foto_imoveis (codigo_imovel, nome_foto, ordem, excluido)
VALUES ('AP2V', 'sala.jpg', 1, 'N'), ('AP2V', 'quarto.jpg', 2, 'N');

INSERT INTO imo_polo.codigo_imovel_configuracoes (setor, tipo, prefixo_codigo_imovel, numero_quartos_faz_parte_codigo, sufixo_codigo_imovel)
VALUES ('CORRETAGEM', 'APARTAMENTO', 'AP', 'S', 'V'), ('LOCAÇÃO', '', 'CA', 'N', '');

INSERT INTO imo_polo.bola_atendimento (setor, fila, data_hora, nome_usuario)
VALUES ('CORRETAGEM', 'FILA 1', NOW(), 'PEDRO');

INSERT INTO imo_central.atendimentos (status_agrupado, data_venda, cliente_nome_completo, cliente_telefone1)
VALUES (1, CURDATE(), 'CLIENTE UM', '21988887777'), (2, CURDATE(), 'CLIENTE DOIS', '21977776666');
