CREATE DATABASE IF NOT EXISTS relations;
CREATE USER IF NOT EXISTS 'relations'@'localhost' IDENTIFIED BY 'relations';
CREATE USER IF NOT EXISTS 'relations'@'127.0.0.1' IDENTIFIED BY 'relations';
GRANT ALL ON relations.* TO 'relations'@'localhost';
GRANT ALL ON relations.* TO 'relations'@'127.0.0.1';
CREATE TABLE IF NOT EXISTS relations.Users (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Username VARCHAR(100) NOT NULL,
    Email VARCHAR(255) NOT NULL
);
